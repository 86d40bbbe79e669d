/*
 * Represents a file system directory as a message, so a walk can record it and descend into it.
 * The constructor reads the directory's type info and timestamps, and the hash comes from the path
 * alone. Enumeration yields every file first and then every subdirectory, each as a child message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SydeNo.Database;

namespace SydeNo.Messages
{
	public class Diretory: MessageBase
	{		
		public Diretory(string theSourcePath)
		{
			SourcePath = theSourcePath;
      LogicalPath = theSourcePath;
			Init();
      _HashCode = Common.Security.Hash.String(theSourcePath);
		}
		
		
		public override void Init()
		{
			TypeIdentifier TI=new TypeIdentifier(SourcePath);
			DocumentType=TI.Description;
			FileTypeID=TI.FileTypeID;
			
			try
			{
			  System.IO.DirectoryInfo oDocInfo=new DirectoryInfo(SourcePath);
			  TimeAccess=oDocInfo.LastAccessTime;
			  TimeCreated=oDocInfo.CreationTime;
			  TimeModified=oDocInfo.LastWriteTime;
			}
			catch (Exception ex)
			{
				Log.Add(ex);
			}
		}
		
		public override void Save()
		{
			TimeLastCheck = DateTime.Now;

			// ID 0 means the record is not stored yet, so the full row is saved; otherwise only
			// the metadata is updated. Both branches mark the record Finished before saving.
			if (ID == 0)
			{
				Status = "Finished";
				Message.Create().Save(this);
				Message.Create().UpdateStatusAndHash(this);
			}
			else
			{
				Status = "Finished";
				Message.Create().SaveMeta(this);
				Message.Create().UpdateStatusAndHash(this);
			}
		}

		public override IEnumerator<MessageBase> GetEnumerator()
		{
			string[] Files = Directory.GetFiles(SourcePath);
			foreach (string f in Files)
			{
				MessageBase oneMessage = Create(f);
				oneMessage.Owner = Owner;
				yield return oneMessage;
			}
			
			string[] Dirs = Directory.GetDirectories(SourcePath);
			foreach (string d in Dirs)
			{
				yield return Create(d);
			}
		}
	}
}
