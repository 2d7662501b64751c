/*
 * Tests the serial device on each page load by connecting under the device lock. It shows success
 * or failure in the label and disconnects only after a successful connect.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace MessagingServer
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            MessageDevice md = MessageDevice.Instance();
            lock (MessageDevice.SyncRoot)
            {
                bool status = md.Connect();
                lbl.Text = status ? "连接测试成功" : "测试连接失败";
                if (status)
                {
                    md.Disconnect();
                }
            }
        }
    }
}
