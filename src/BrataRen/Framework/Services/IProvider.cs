/*
 * Lifecycle hooks Awake, Start and Destroy that the service interfaces here inherit.
 */
namespace BrataRen.Framework.Services
{
    public interface IProvider
    {
        void Awake();
        
        void Start();

        void Destroy();
    }
}
