/*
 * Holds settings for a form login: the target address, a form-encoded post body, the user name and
 * password, and whether login already happened; it has no behaviour of its own.
 */
using SydeNo.Messages.Web;

namespace SydeNo.Messages.Web
{
    public class Login
    {
        public string URL = @"http://www.forum.example/login.php?";
        public string PostString = @"pwuser=YOUR_USER&pwpwd=YOUR_PASSWORD&hideid=0&cktime=31536000&submit=%CC%E1+%BD%BB&jumpurl=c_index.php&step=2";
        public string UserName = "";
        public string Password = "";
        public bool AlreadyLogin = false;
    }
}
