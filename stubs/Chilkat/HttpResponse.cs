// Stand-in for Chilkat.HttpResponse: the status code of an answer to Http.GetHead and Http.SynchronousRequest
namespace Chilkat
{
    public class HttpResponse : System.IDisposable
    {
        public int StatusCode { get; private set; }

        internal HttpResponse(int statusCode)
        {
            StatusCode = statusCode;
        }

        /// <summary>
        /// Empty in this stub, unlike Chilkat, whose Dispose frees the native object behind the
        /// response.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
