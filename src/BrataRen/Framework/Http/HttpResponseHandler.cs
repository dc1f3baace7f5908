/*
 * Callback signature that receives the response body as text together with an HttpError kind.
 */
namespace BrataRen.Framework.Http
{
    public delegate void HttpResponseHandler(string responseText, HttpError error);
}
