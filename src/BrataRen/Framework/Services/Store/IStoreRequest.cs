/*
 * Store request that runs through Execute and is released through Destroy.
 */
namespace BrataRen.Framework.Services.Store
{
    public interface IStoreRequest
    {
        void Destroy();

        void Execute();
	}
}
