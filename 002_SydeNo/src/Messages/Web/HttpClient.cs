/*
 * Extends WebClient with a per-request timeout and an optional form login, which Download performs
 * before fetching a URL when LoginList has an entry for it.
 */
using System;
using System.Text;
using System.Net;

namespace SydeNo.Messages.Web
{
    public class HttpClient : WebClient
    {
        private CookieContainer cookieContainer;        
        public static int TimeoutSeconds = 8;  

        public void Login(Login oneLogin)
        {
            // Each Login object is posted once. After success, AlreadyLogin skips later posts; a
            // failed post is logged and leaves it false, so the next Download tries again.
            if (oneLogin.AlreadyLogin) return;

            try
            {
                Headers["user-agent"] = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                Headers["Content-Type"] = "application/x-www-form-urlencoded";

                byte[] postData = System.Text.Encoding.ASCII.GetBytes(oneLogin.PostString);

                this.UploadData(oneLogin.URL, "POST", postData);
                oneLogin.AlreadyLogin = true;         
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }
            finally
            {
                // The form type is for the post only, not for the downloads after it.
                Headers.Remove("Content-Type");
            }
        }

        public void Download(string theURL, string theDestinationFile)
        {

            Login l = LoginList.GetBy(theURL);
            if (l != null) this.Login(l);
            this.DownloadFile(theURL, theDestinationFile);            
        }

    

      
        /// <summary>
        /// Taken from the static TimeoutSeconds when the client is built: 8 seconds gives 8000 ms.
        /// Changing TimeoutSeconds later affects only clients created afterwards.
        /// </summary>
        private int timeout = HttpClient.TimeoutSeconds * 1000;
        public HttpClient() : base() { cookieContainer = new CookieContainer();  }
        public HttpClient(CookieContainer cookies) : base() { this.cookieContainer = cookies; }
        public CookieContainer Cookies
        {
            get { return this.cookieContainer; }
            set { this.cookieContainer = value; }
        }
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            // Only HTTP requests get the timeout; other schemes keep WebClient's default.
            if (request is HttpWebRequest)
            {
                HttpWebRequest req = request as HttpWebRequest ;
                req.CookieContainer = cookieContainer;
                request.Timeout = timeout;
            }                      
            return request;
        }

    }
}
