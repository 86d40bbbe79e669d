using System;
using System.Reflection;

namespace SydeNo.Mailing
{
    public class ConnectionBase
    {
        private string SectionSign = ";";
        private string ValueSign = "=";

        public string GetSectionValue(string  SectionName, string allString)
        {
            string[] AllSettings = allString.Split(SectionSign.ToCharArray());
            SectionName = SectionName.ToLower();
            for (int index = 0; index < AllSettings.Length; index++)
            {
                string  oneString = AllSettings[index];
                string[] oneSeciton = oneString.Split(ValueSign.ToCharArray(), 2);

                if (oneSeciton.Length != 2)
                {
                    continue;
                }

                if (oneSeciton[0].ToLower().Trim() == SectionName )
                    return oneSeciton[1].Trim();
            }
   
            return "";

        }

        public  object GetPropertyByName(string thePropertyName)
        {
            Type type = this.GetType();
            PropertyInfo[] properties = type.GetProperties();
           
            foreach (PropertyInfo one in properties)
            {
                if (one.Name.ToLower() == thePropertyName.ToLower())
                    return one.GetValue(this, null);
            }

            FieldInfo [] fields = type.GetFields();

            foreach ( FieldInfo one in fields)
            {
                if(one.Name.ToLower()==thePropertyName.ToLower())
                    return one.GetValue(this);
            }
            return null;
        }

        public override  string ToString()
        {
            string result = "";
            try
            {
                Type type = this.GetType();
                FieldInfo [] fields = type.GetFields();

                foreach ( FieldInfo one in fields)
                {
                    if (!one.IsPublic) continue;
                    result += (result != "" ? SectionSign : "") +one.Name + ValueSign + one.GetValue(this);
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }
            return result;
        }


    }
}
