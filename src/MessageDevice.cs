/*
 * Wraps a native SMS library to send one text to every configured phone number over a serial port.
 * The constructor reads the port and the comma-separated phone list from application settings.
 * Callers then connect, send and disconnect, and the callers in this code hold SyncRoot around
 * that whole sequence so that one device session runs at a time. The single instance is created
 * lazily on the first request.
 */
using System;
using System.Runtime.InteropServices;
using System.Configuration;

namespace MessagingServer
{
    class MessageDevice
    {
        #region 命令行操作
        [DllImport("sms.dll")]
        public static extern uint Sms_Connection
        (
            string CopyRight,
            uint Com_Port,
            uint Com_BaudRate,
            out string Mobile_Type,
            out string CopyRightToCOM
        );

        [DllImport("sms.dll")]
        public static extern uint Sms_Disconnection();

        [DllImport("sms.dll")]
        public static extern uint Sms_Send
        (
            string Sms_TelNum,
            string Sms_Text
        );

        [DllImport("sms.dll")]
        public static extern uint Sms_Receive
        (
            string Sms_Type,
            out string Sms_Text
        );

        [DllImport("sms.dll")]
        public static extern uint Sms_Delete
        (
            string Sms_Index
        );

        [DllImport("sms.dll")]
        public static extern uint Sms_AutoFlag();

        [DllImport("sms.dll")]
        public static extern uint Sms_NewFlag();
        #endregion

        private static MessageDevice _instance;
        private UInt32 port;
        private string[] phoneList;
        private static bool isConnect = false;
        public static readonly object SyncRoot = new object();


        private MessageDevice()
        {
            // A missing setting gives null here, and Trim then throws outside the try block below.
            string portStr = ConfigurationManager.AppSettings["com_port"].Trim();
            string phoneListStr = ConfigurationManager.AppSettings["phone_list"].Trim();
            try
            {
                this.phoneList = phoneListStr.Split(',');
                // If parsing fails, port keeps its default of 0, while the phone list may already
                // be set because Split runs first.
                this.port = UInt32.Parse(portStr);
                Log.Instance().Info("读取配置成功，COM" + this.port);
            }
            catch
            {
                Log.Instance().Info("配置读取错误");
            }

        }

        public static MessageDevice Instance()
        {
            if (_instance == null)
            {
                _instance = new MessageDevice();
            }
            return _instance;
        }

        public bool Connect()
        {
            string mobileType = "";
            string copyRight = "";
            string copyRightToCOM = "//上海迅赛信息技术有限公司,网址www.xunsai.com//";
            // Connects at a fixed 9600 baud. Only a status of 1 counts as success, and both out
            // values from the library are ignored.
            UInt32 status = Sms_Connection(copyRightToCOM, this.port, 9600, out mobileType, out copyRight);
            return status == 1;
        }

        public bool Disconnect()
        {
            isConnect = false;
            uint status = Sms_Disconnection();
            return status == 1;
        }

        public void SendMessage(string text)
        {
            // Sends to each number in turn and logs each result, and a failed number does not stop
            // the rest. A setting of "111, 222" yields "111" and " 222", because only the whole
            // string is trimmed.
            foreach (string phone in this.phoneList)
            {
                if (Sms_Send(phone, text) == 1)
                {
                    Log.Instance().Info("发送成功到:" + phone + " #### " + text);
                }
                else
                {
                    Log.Instance().Info("发送失败到:" + phone + " #### " + text);
                }
            }
        }
    }
}
