/*
 * Treats a zip archive as a container message. Enumerating it extracts each entry into the
 * container cache and yields a message object built from the extracted file, with a logical path
 * under the archive's own.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

namespace SydeNo.Messages.Decompressors
{
	public class ZIP: MessageBase 
	{
		public ZIP (string theSourcePath, string theLogicalPath) 
		{
			this.SourcePath = theSourcePath;
			this.LogicalPath = theLogicalPath;
			// The size is read from the archive file here, so a missing path throws
			// FileNotFoundException at construction.
			FileSize = new FileInfo(theSourcePath).Length;
			this._HashCode = Common.Security.Hash.File(theSourcePath);
			this.Init();
		}


		/// <summary>
		/// Iterating in zip file.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<MessageBase> GetEnumerator()
		{
			string extractedFile = "";
			FileStream fs = File.OpenRead(this.SourcePath);
			ZipInputStream s=new ZipInputStream(fs);
			try
			{
				while (true) 
				{
					ZipEntry entry;
					try
					{
						// A read or extraction error marks the archive as Error and ends the
						// enumeration. Entries already yielded stay yielded.
						entry =  s.GetNextEntry();
						if (entry == null) break;
						// A folder entry has no content of its own.
						if (entry.IsDirectory) continue;
						extractedFile = SaveIntoCache(entry, s);
					}
					catch (Exception ex)
					{
						this.Status = "Error";
						this.ErrorMessage = ex.Message;
						break;
					}

					//the recognized message object will be -> yield return.
					//the yield return will return back too, and resume the loop
					if (File.Exists(extractedFile))
					{
						// Entries with no extracted file are skipped. For logical path "x.zip" and
						// entry "a/b.eml" the child path is "x.zip\a/b.eml".
						MessageBase oneMsg = Create(extractedFile,LogicalPath + @"\" + entry.Name);
						oneMsg.Owner = this.Owner;
						yield return oneMsg;
					}
				} // while (true)
			}
			finally
			{
				// Also reached when the caller stops early or a child throws.
				s.Close();
				fs.Close();
			}
		}

		private string SaveIntoCache(ZipEntry theEntry, ZipInputStream s)
		{
			//1> Extract file into the Cache

			string extractedFile = ContainerCache.Path + "\\" + System.Guid.NewGuid().ToString() + System.IO.Path.GetExtension(theEntry.Name);

			try
			{
				FileStream file = File.Create(extractedFile);
				try
				{
					int size = 2048;
					byte[] data = new byte[2048];
					while (true)
					{
						// Read returns 0 at the end of the current entry, which ends the copy.
						size = s.Read(data, 0, data.Length);
						if (size > 0)
						{
							file.Write(data, 0, size);
						}
						else
							break;
					}
				}
				finally
				{
					file.Close();
				}
			}
			catch (Exception ex)
			{
				this.Status = "Error";
				this.ErrorMessage = ex.Message;
				// The enumeration's catch ends it, so a partial file is not yielded.
				throw;
			}
			return extractedFile;
		}
	}
}
