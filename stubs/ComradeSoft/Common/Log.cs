// Stand-in for the maker's common library (ComradeSoft.Common.Log): appends error entries to a
// daily text file under Log/ beside the program.
using System;
using System.IO;

namespace ComradeSoft.Common
{
    public class Log
    {
        public static readonly Log Instance = new Log();
        static readonly object Sync = new object();

        public void WriteLog(string title, Exception ex)
        {
            try
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Log");
                Directory.CreateDirectory(dir);
                lock (Sync)
                {
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + Environment.NewLine + ex + Environment.NewLine);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
