/*
 * Extracts text from a file through an IFilter reader, or from an RDO object through its ToString.
 */
using Common.Fulltext.IFilter;

namespace SydeNo.Messages
{
    public class Fulltext
    {
        public static string Extract(string theOriginalFile)
        {
            using (FilterReader reader = new FilterReader(theOriginalFile)) return reader.ReadToEnd();
        }
        public static string Extract(RDO instance)
        {
            return instance.ToString();
        }
    }
}
