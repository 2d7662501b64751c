/*
 * Handles each request by doing nothing, and one reusable instance returns an empty response.
 */
using System.Web;
using System.Web.SessionState;

namespace MessagingServer
{
    class Test : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
        }
    }
}
