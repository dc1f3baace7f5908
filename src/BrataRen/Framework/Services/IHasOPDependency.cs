/*
 * Lets a service accept a provider of type TProviderType through RegisterProvider.
 */
namespace BrataRen.Framework.Services
{
    public interface IHasOPDependency<TProviderType>
    {
        void RegisterProvider(TProviderType provider);
    }
}
