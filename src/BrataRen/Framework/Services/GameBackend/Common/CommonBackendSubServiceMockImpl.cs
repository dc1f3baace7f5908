/*
 * Provides the parameterless ICommonBackendSubService that CommonBackendSubServiceFactory returns.
 */
namespace BrataRen.Framework.Services.GameBackend.Common
{
    public partial class CommonBackendSubServiceMockImpl : ICommonBackendSubService
    {
        public CommonBackendSubServiceMockImpl() { }
    }
}
