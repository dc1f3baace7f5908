/*
 * Error kinds passed to HTTP callbacks, where None means the call reported no error.
 */
namespace BrataRen.Framework.Http
{
    public enum HttpError
    {
        None,
        Client,
        Timeout,
    }
}
