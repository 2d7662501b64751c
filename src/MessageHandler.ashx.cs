/*
 * Takes a posted form field named text and sends it as an SMS through the shared device,
 * connecting, sending and disconnecting inside the device lock. If the first connect fails, it
 * retries up to five times one second apart and logs each attempt. If every attempt fails, it logs
 * the message. Requests without the field get an empty response.
 */
using System.Web;
using System.Web.SessionState;

namespace MessagingServer
{
    class MessageHandler : IHttpHandler
    {
        /// <summary>
        /// Number of extra connect attempts made after the first failure.
        /// </summary>
        private static int waitCount = 5;

        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            System.Collections.Specialized.NameValueCollection pst = context.Request.Form;
            if (pst != null && pst["text"] != null)
            {
                string info = pst["text"];
                // The lock is held through the retries, so other requests wait about five seconds
                // plus send time.
                lock (MessageDevice.SyncRoot)
                {
                    if (MessageDevice.Instance().Connect())
                    {
                        MessageDevice.Instance().SendMessage(info);
                        MessageDevice.Instance().Disconnect();
                    }
                    else
                    {
                        bool sent = false;
                        for (int i = 0; i < waitCount; i++)
                        {
                            Log.Instance().Info("连接失败，尝试重新连接" + (i + 1));
                            System.Threading.Thread.Sleep(1000);
                            if (MessageDevice.Instance().Connect())
                            {
                                MessageDevice.Instance().SendMessage(info);
                                MessageDevice.Instance().Disconnect();
                                sent = true;
                                break;
                            }
                        }

                        if (!sent)
                        {
                            Log.Instance().Info("发送失败，消息：" + info);
                        }
                    }
                }
            }

            context.Response.End();
        }
    }
}
