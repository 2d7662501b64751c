/*
 * Appends timestamped messages to a fixed log file through one lazily created shared instance, and
 * opens and closes the file on every call.
 */
using System;
using System.IO;

namespace MessagingServer
{
    //日志类
    class Log
    {
        private static Log _instance;
        private string infoFormat = "{0} {1}\r\n{2}\r\n";

        private Log(){
        }

        public static Log Instance()
        {
            if (_instance == null)
            {
                _instance = new Log();
            }
            return _instance;
        }

        public void Info(string info)
        {
            // Any failure to open or write the file is discarded, so logging does not throw to
            // callers.
            try
            {
                string path = @"c:\log\log.txt";
                using (StreamWriter sw = new StreamWriter(path, true))
                {
                    sw.WriteLine(string.Format(infoFormat,DateTime.Now.ToShortDateString(),DateTime.Now.ToLongTimeString(),info));
                }
            }
            catch
            {
            }
        }
    }
}
