/*
 * Always returns a new CommonBackendSubServiceMockImpl for the common sub-service, after passing a
 * notice to GameBackendService.LogMock.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.Common
{
    public static class CommonBackendSubServiceFactory
    {
        public static ICommonBackendSubService GetCommonServiceAdapter(String type = null)
        {
			GameBackendService.LogMock ("[CommonBackendSubServiceFactory] Using the mock adapter for the Common Sub-Service.");

            return new CommonBackendSubServiceMockImpl();
        }
    }
}
