using System;
using System.Collections.Generic;

namespace SydeNo.Messages.Web
{
    public class List 
    {
        public List<string> CurrentList = new List<String>();

        public void Add(string  theURL) 
        {
            string bareurl = URL.GetBaseURL(theURL);
            if (CurrentList.Contains(bareurl)) return;
            CurrentList.Add(bareurl); 
        }

        public bool IsInList(string theURL)
        {
            if (CurrentList.Count == 0) return true;

            string bareurl = URL.GetBaseURL(theURL.ToLower());
            if (CurrentList.Contains(bareurl))
                return true;

            return false;
        }

        public static bool WebSiteWhileListOnly = true;

        public void Load(string liststring )
        {
            try
            {
                CurrentList = new List<string>();
                string[] currentlist = liststring.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < currentlist.Length; i++)
                {
                    CurrentList.Add(currentlist[i]);
                }
            }
            catch(Exception ex)
            {
                Log.Add(ex);
            }

        }

        public override string ToString()
        {
            string result = "";
            foreach (string one in CurrentList)
            {
                result += (result == "" ? "" : ";") + one;
            }
            return result;
        }
    }
}
