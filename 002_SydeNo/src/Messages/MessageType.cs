/*
 * The numeric message types that TypeIdentifier gives and MessageBase.Create switches on.
 */
using System;
using System.Collections.Generic;

namespace SydeNo.Messages
{
	public class MessageType
	{
		public const int ID_URL_2 = 2;
		public const int ID_ZIP_12 = 12;
		public const int ID_DOCX_12 = 12;
		public const int ID_MSG_148 = 148;
		public const int ID_PST_336 = 336;
		public const int ID_NSF_900 = 900;
		public const int ID_OutlookProfile_9998 = 9998;
		public const int ID_FILE_9999 = 9999;
	}

	public enum MessageTypeEnum
	{
		NotesDocument = 901
	}

	/// <summary>
	/// Words that a web address must not contain to be scanned.
	/// </summary>
	public class BlackKeyWordList : List<string>
	{
		public static BlackKeyWordList Instance = new BlackKeyWordList();

		public bool InList(string theUrl)
		{
			string url = theUrl.ToLower();
			foreach (string word in this)
			{
				if (url.IndexOf(word.ToLower()) >= 0) return true;
			}
			return false;
		}
	}
}
