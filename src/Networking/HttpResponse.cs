/*
 * Plain result of one HTTP call: status, error text and raw body string.
 */
namespace LorreVia.Networking
{
    public class HttpResponse
    {
        public HttpResponseStatus Status;
        public string Error;
        public string Data;
    }
}
