/*
 * Writes a DataTable to a text file as one header line of column names, then one line per row,
 * with values joined by the given separator; a value holding the separator, a quote or a line
 * break is quoted, its quotes doubled. Without a valid license only three data rows are
 * written; errors are logged instead of thrown, and the file is always closed.
 */
using System;
using System.Text;
using System.IO;
using System.Data;

using Common;
using SydeNo;

namespace SydeNo.Database.CSV
{
    public class Base
    {
        public static void DataTable2CSV(System.Data.DataTable table, string filename, string sepChar)
        {
            System.IO.StreamWriter writer = null;
            try
            {
                // With an invalid license a 10-row table produces the header plus 3 rows; with a
                // valid one every row is written.
                int max_row = table.Rows.Count;
                if (!Common.License.Base.CurrentLicense.IsValid())
                {
                    max_row = 3;
                }

                writer = new StreamWriter(filename);

                // write header line
                string sep = "";
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                foreach (System.Data.DataColumn col in table.Columns)
                {
                    builder.Append(sep).Append(col.ColumnName);
                    sep = sepChar;
                }
                writer.WriteLine(builder.ToString());

                // write content
                int counter = 0;
                foreach (System.Data.DataRow row in table.Rows)
                {                    
                    sep = "";
                    builder = new System.Text.StringBuilder();

                    foreach (System.Data.DataColumn col in table.Columns)
                    {
                        // Each value is converted with ToString and trimmed, so DBNull becomes an
                        // empty field.
                        string value = row[col.ColumnName].ToString().Trim();
                        if (value.IndexOf(sepChar) >= 0 || value.IndexOfAny("\"\r\n".ToCharArray()) >= 0)
                            value = "\"" + value.Replace("\"", "\"\"") + "\"";
                        builder.Append(sep).Append(value);
                        sep = sepChar;
                    }
                    writer.WriteLine(builder.ToString());
                    counter ++;
                    // The check comes after the write, so exactly max_row lines are written before
                    // the loop stops.
                    if (counter >= max_row)
                    {
                        break;
                    }
                }
            }
            catch (Exception ee)
            {
                Log.Add(ee);
                
            }
            finally
            {
                if (writer != null) writer.Close();

            }
        }
    }
}
