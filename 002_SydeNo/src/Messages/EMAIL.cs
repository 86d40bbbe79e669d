/*
 * Abstract mail item that keeps some fields itself and leaves the rest to subclasses. TO, BCC,
 * Subject, Body, MessageClass and Categories are stored here with empty-string defaults, while
 * sender, CC, dates, flags and attachment data are read-only abstract properties. The plural
 * address properties split a header on semicolons. ToString builds the header block and body once
 * and then reuses that text.
 */
using System;
using System.Text;

namespace SydeNo.Messages
{
    public abstract class EMAIL : MessageBase
    {
        public EMAIL()
        { }

        private string _To = "";
        public virtual string TO { get { return _To; } set { _To = value; } }
        public virtual string[] TOs { get { return GetAddressList(TO); } }
        
        public abstract string EntryID { get; }

        public abstract string FROM { get; }

        public abstract string CC { get; }
        public virtual string[] CCs{get { return GetAddressList(CC);}}
        
        private string _BCC = "";
        public virtual string BCC { get { return _BCC; } set { _BCC = value; } }
        public virtual string[] BCCs { get { return GetAddressList(BCC); } }

        private string _Subject = "";
        public virtual string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                // Null is stored as an empty string, so Subject never returns null; Body follows
                // the same rule.
                if (value == null) _Subject = ""; else
                _Subject = value;
            }
        }

        private string _Body = "";
        public virtual string Body
        {
            get
            {
                return _Body;
            }
            set
            {
                if (value == null) _Body = ""; else
                _Body = value;
            }
        }

        public abstract System.DateTime TimeReceived { get; }
        public abstract System.DateTime TimeSent { get; }
        public abstract string Folder { get; }

        private string _MessageClass = "";
        public virtual string MessageClass { get { return _MessageClass; } set { _MessageClass = value; } }

        private string _Categories = "";
        public virtual string Categories
        {
            get { return _Categories; }
            set { _Categories = value; }
        }
        public abstract int Importance { get; }
       
        public abstract int Size { get; }
        public abstract bool UnRead { get; }
        public abstract bool Sent { get; }
        public abstract int AttachmentCount { get; }
        public abstract string AttachmentNameList { get; }
        public abstract string ConversationIndex { get; }
        public abstract string ConversationTopic { get; }
        public abstract int Sensitivity { get; }
        public abstract bool DeliveryReceiptRequested { get; }

        public abstract bool ReadReceiptRequested{ get; }

        /// <summary>
        /// Without a semicolon the whole string is one element, while a@x;b@y gives two elements.
        /// Parts are not trimmed, so in "a; b" the second element keeps its leading space.
        /// </summary>
        private string[] GetAddressList(string list)
        {
            if (list.IndexOf(";")<0)
            {
            string[] tors = {list};
            return tors; }
            return list.Split(@";".ToCharArray()); }

        /// <summary>
        /// Holds the text built by the first ToString call; later property changes do not change
        /// what ToString returns.
        /// </summary>
        private System.Text.StringBuilder result = null;
        public override string ToString()
        {
            if (result != null) return result.ToString();

            result = new StringBuilder();

            result.AppendLine(string.Format("Date: {0}", this.TimeSent));
            
            // Empty address headers are left out, while the Date and Subject lines are always
            // written.
            if (TO != "")
                result.AppendLine(string.Format("TO: {0}", TO));
            if (CC != "")
                result.AppendLine(string.Format("CC: {0}", CC));
            if (BCC != "")
                result.AppendLine(string.Format("BCC: {0}", BCC));

            if (FROM != "")
                result.AppendLine(string.Format("FROM: {0}", FROM));

            result.AppendLine("Subject: " + Subject);
            
            result.AppendLine("--------------------");
            result.AppendLine(Body);
            result.AppendLine(AttachmentNameList);
            return result.ToString();
        }
    }
}
