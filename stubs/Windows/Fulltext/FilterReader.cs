/*
 * Stand-in for the Windows IFilter text extraction: the file is read as text.
 */
using System.IO;

namespace Common.Fulltext.IFilter
{
    public class FilterReader : StreamReader
    {
        public FilterReader(string fileName) : base(fileName)
        {
        }
    }
}
