/*
 * Base type for output targets: Export and Clear are virtual no-ops that subclasses override,
 * FullName joins Path and Name, and the two counters tally exports and failures.
 */
namespace SydeNo.Output
{
    public class Base
    {
        public string Name = "test.pst";
        public string Path = @"c:\testout";
        public virtual string FullName
        {
            get { return System.IO.Path.Combine(Path, Name); }
        }

        public virtual void Export(Messages.MessageBase oneMessage)
        {
        }

        public virtual void Clear()
        {
        }

        public int MessageCount = 0;
        public int MessageErrorNumber = 0;
    }
}
