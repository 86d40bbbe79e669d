/*
 * A placeholder message whose properties all return fixed empty values. Text is empty or null,
 * times are DateTime.MinValue, and counts and flags are zero or false.
 */
using System;
using System.Collections.Generic;

namespace SydeNo.Messages
{
    public class Standard : EMAIL
    {
        public override string EntryID
        {
            get { return ""; }
        }
        public override string FROM
        {
            get { return ""; }
        }
        public override string CC
        {
            get { return ""; }
        }
        /// <summary>
        /// DateTime.MinValue is the same "no date" value that the Lotus reader returns for a
        /// missing date item.
        /// </summary>
        public override System.DateTime TimeReceived
        {
            get { return DateTime.MinValue; }
        }
        public override System.DateTime TimeSent
        {
            get { return DateTime.MinValue; }
        }

        string folder = null;
        public override string Folder
        {
            get { return folder; }
        }
        public override int AttachmentCount
        {
            get { return 0; }
        }

        public override string AttachmentNameList
        {
            get
            {
                return "";
            }
        }

        public override int Size
        {
            get { return 0; }
        }

        public override bool UnRead
        {
            get { return false; }
        }

        public override bool Sent
        {
            get { return false; }
        }

        public override int Importance
        {
            get { return 0; }
        }
        /// <summary>
        /// BodyFormat, Companies, FlagStatus and InternetCodepage are plain members of this class,
        /// not overrides. Callers only see them through a Standard reference.
        /// </summary>
        public int BodyFormat
        {
            get { return 0; }
        }
        public string Companies
        {
            get { return null; }
        }
        public int FlagStatus
        {
            get { return 0; }
        }
        public int InternetCodepage
        {
            get { return 0; }
        }
        public override int Sensitivity
        {
            get { return 0; }
        }

        public override string ConversationIndex
        {
            get { return null; }
        }
        public override string ConversationTopic
        {
            get { return null; }
        }
        public override bool ReadReceiptRequested
        {
            get { return false; }
        }
        public override bool DeliveryReceiptRequested
        {
            get { return false; }
        }
        /// <summary>
        /// Yields no child messages, so a scan that reaches this message goes no deeper.
        /// </summary>
        public override IEnumerator<MessageBase> GetEnumerator()
        {
            yield break;
        }
    }
}
