/*
 * Counts what a worker has collected: messages, bytes, and the time span of the run.
 */
using System;

namespace SydeNo.Iterating
{
	public class Indicator
	{
		public long Count = 0;
		public long FileSize = 0;
		public DateTime Start = DateTime.Now;
		public DateTime End = DateTime.Now;

		/// <summary>
		/// Adds another meter's counts; the span grows to cover both.
		/// </summary>
		public void Merge(Indicator other)
		{
			Count += other.Count;
			FileSize += other.FileSize;
			if (other.Start < Start) Start = other.Start;
			if (other.End > End) End = other.End;
		}

		public override string ToString()
		{
			return string.Format("Messages: {0}. \r\nSize: {1:###,##0} bytes. \r\nTime: {2:0} seconds. \r\n", Count, FileSize, End.Subtract(Start).TotalSeconds);
		}
	}
}
