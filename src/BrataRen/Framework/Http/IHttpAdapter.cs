/*
 * Abstracts HTTP GET and byte-payload POST, with results delivered through an HttpResponseHandler
 * callback rather than a return value.
 */
namespace BrataRen.Framework.Http
{
    public interface IHttpAdapter
    {
        void Get(string url, HttpResponseHandler callback);

        void Post(string url, byte[] payload, HttpResponseHandler callback);
    }
}
