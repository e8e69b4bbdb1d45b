using System;
using System.Net.Sockets;

namespace dravalio.schoolmaster.smhamsu
{
    /// <summary>
    /// The suite's common functions that this module calls.
    /// </summary>
    public class Class1
    {
        /// <summary>
        /// True when the school web server named in inis.ini ([server] web) answers a connection
        /// within two seconds.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            try
            {
                Uri u = new Uri(inicls.IniControl.getIni(".\\inis.ini", "server", "web"));
                using (TcpClient c = new TcpClient())
                {
                    IAsyncResult r = c.BeginConnect(u.Host, u.Port, null, null);
                    if (!r.AsyncWaitHandle.WaitOne(2000)) return false;
                    c.EndConnect(r);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True when the suite's login record (usd.ini [login]) holds a user name.
        /// </summary>
        public bool loginuserok()
        {
            string aname = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
            return aname != "error" && aname != "";
        }
    }
}
