using System.Collections.Generic;

namespace SydeNo.Messages.Web
{
    public class LoginList
    {
        static List<Login> _Instance = null;
        static List<Login> Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = SydeNo.Database.Login.Load();
                    Login home = new Login();
                    _Instance.Add(home);
                }
                return _Instance;
            }
        }

        public static Login GetBy(string theURL)
        {
            foreach (Login oneLogin in Instance)
            {
                if (URL.GetBaseURL(oneLogin.URL) == URL.GetBaseURL(theURL))
                {
                    return oneLogin;
                }
            }
            return null;
        }
    }
}
