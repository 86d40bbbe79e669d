/*
 * Times a download of TestSite, optionally through a proxy written as "host:port".
 */
using System;
using System.Net;
using SydeNo.Database;

namespace SydeNo.Messages.Web
{
    public class ProxyString
    {
        public string Host;
        public int Port;
        public int TestTime=0;
        public ProxyString (string one)
        {
            try
            {
                string[] stringList = one.Split(":".ToCharArray());
                Host = stringList[0];
                Port = int.Parse(stringList[1]);
            }
            catch { }
        }
        public static int Test(string proxy)
        {
            try
            {
                WebClient client = new WebClient();
                if (proxy != "")
                {
                    ProxyString wp = new ProxyString(proxy);
                    client.Proxy = new WebProxy(wp.Host, wp.Port);
                }
                DateTime startTime = DateTime.Now ;
                client.DownloadString(TestSite);
                TimeSpan  timing = DateTime.Now.Subtract(startTime);
                // Returns only the Seconds component of the elapsed time, so 2.7 s gives 2. Any
                // failure returns -1.
                return timing.Seconds;
            }
            catch (Exception e)
            {
                string debug = e.Message;
            }
            return -1;
        }
        public static string TestSite = "http://google.com";

    }
}
