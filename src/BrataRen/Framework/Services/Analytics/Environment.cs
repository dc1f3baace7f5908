/*
 * Two deployment targets for analytics: sandbox and production.
 */
namespace BrataRen.Framework.Services.Analytics
{
    public enum Environment
    {
        Sandbox,
        Production
    }
}
