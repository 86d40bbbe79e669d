using System;
using System.IO;
using System.Reflection;

namespace SydeNo.Messages
{
      public  class Cache
    {
 

        string _Path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Cache";

        public string Path
        {
            get 
            {
                if (!Directory.Exists(_Path))
                {
                    Directory.CreateDirectory(_Path);
                }
                return _Path; 
            }
            set { _Path = value; }
        }

        public void Delete()
        {
            try
            {
                string[] files = Directory.GetFiles(Path);
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }
        }

        public static void Clear()
        {
            Cache cache = new Cache();
            cache.Delete();
        }

        public bool IsCachedSource(string theFullname)
        {
            if (theFullname.StartsWith(Path)) return true;
            else
                return false;
        }

        public void Delete(string theCachedObjectFullname)
        {
            if (theCachedObjectFullname == null) return;
            if (theCachedObjectFullname == "") return;
            if (!IsCachedSource(theCachedObjectFullname))
            {
                return;
            }
            try
            {
                File.Delete(theCachedObjectFullname);
            }
            catch
            {
            }
         

          
        }

        public static string TempFileName()
        {
            Cache  cache= new Cache();
            return  cache.Path+ "\\" +Guid.NewGuid().ToString();
        }



    }
}
