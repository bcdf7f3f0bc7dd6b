/*
 * Keeps two logs under a relative Log folder: a per-day semicolon-separated CSV of measurement
 * rows and an XML file of exception entries. WriteLog appends one row at a time and reports
 * failure as false instead of throwing. AddExceptionLog collects exceptions in memory, and
 * ReadExceptionLog lists them newest first. Only Save writes them, and it first merges in the
 * saved file through Load unless that has already happened. ExceptionsLog is the shape of an
 * entry, and ExceptionsListClass is the XML root that wraps the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SNMPDiagWPF
{
    public static class Log
    {
        public static event ViewModel.EventMethod OnError;

        /// <summary>
        /// Recomputed on every access, so rows written after midnight go to a new file. The name
        /// follows the current culture's short date format, with slashes replaced by dashes.
        /// </summary>
        public static string LogPath { get { return System.IO.Path.Combine("Log", DateTime.Now.ToShortDateString().Replace('/', '-') + ".csv"); } }

        public static string ExceptionsLogPath { get { return System.IO.Path.Combine("Log", "Exceptions.txt"); } }

        public static bool WriteLog(string[] param)
        {
            try
            {
                // Cuts LogPath at its last backslash, the separator Path.Combine inserts on
                // Windows, to create the folder.
                System.IO.Directory.CreateDirectory(LogPath.Remove(LogPath.LastIndexOf('\\')));

                // Checked before opening, because opening the writer in append mode creates the
                // file.
                bool newFile = !System.IO.File.Exists(LogPath);

                System.IO.StreamWriter sw = new System.IO.StreamWriter(LogPath, true, Encoding.ASCII);

                if (newFile)
                    sw.WriteLine(string.Join(";", new string[] { "TIME", "TYPE", "D1", "D2", "D3", "D4", "D5", "D6", "AVG" }) + ";");

                // Each value is followed by ';', so every row ends with a separator, as the header
                // does. Any failure above returns false.
                for (int i = 0; i < param.Length; i++)
                    sw.Write(param[i] + ";");
                sw.WriteLine();

                sw.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shared in-memory store used by every exception method below.
        /// </summary>
        internal static List<ExceptionsLog> ExceptionsList = new List<ExceptionsLog>();

        private static bool exceptionsLoaded = false;

        public static bool AddExceptionLog(Exception e, ExceptionEnum excType = ExceptionEnum.Information)
        {
            try
            {
                // Only appended in memory. Nothing reaches disk until Save.
                ExceptionsList.Add(new ExceptionsLog((int)excType, DateTime.Now, e));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static List<ExceptionsLog> ReadExceptionLog()
        {
            try
            {
                // Newest first by the time parsed from the Date text. Unparseable dates go last.
                var exc = ExceptionsList.OrderByDescending(x => { DateTime d; DateTime.TryParse(x.Date, out d); return d; }).ToList();
                return exc;
            }
            catch (Exception e)
            {
                // On failure the caller gets a one-entry list describing that error.
                return new List<ExceptionsLog> { new ExceptionsLog(DateTime.Now, e) };
            }
        }

        internal static void Save()
        {
            // Merges the saved entries into memory first, unless they were already read, so the
            // file keeps earlier sessions.
            if (!exceptionsLoaded)
                Load(false);

            ExceptionsListClass date = new ExceptionsListClass();
            date.ExcList = ExceptionsList;

            System.Xml.Serialization.XmlSerializer x = new 
                    System.Xml.Serialization.XmlSerializer(typeof(ExceptionsListClass));
            // Opened without append, so the file is rewritten with the whole merged list.
            System.IO.StreamWriter sw = new
                    System.IO.StreamWriter(ExceptionsLogPath);

            x.Serialize(sw, date);

            sw.Close();
            exceptionsLoaded = true;
        }

        internal static void Load(bool ReOpen = true)
        {
            // With ReOpen, memory is cleared so the file replaces it. Save passes false, so
            // entries from this session stay and the saved ones are added after them.
            if (ReOpen)
                ExceptionsList.Clear();

            System.Xml.Serialization.XmlSerializer sx = new
                System.Xml.Serialization.XmlSerializer(typeof(ExceptionsListClass));

            // With no file, exceptionsLoaded stays false, so the next Save tries again.
            if (!System.IO.File.Exists(ExceptionsLogPath))
                return;
            
            System.IO.StreamReader se = new
                System.IO.StreamReader(ExceptionsLogPath);

            System.IO.FileInfo fi = new System.IO.FileInfo(ExceptionsLogPath);

            if (fi.Exists)
                ExceptionsList.AddRange((sx.Deserialize(se) as ExceptionsListClass).ExcList);
            else
                ExceptionsList.Add(new ExceptionsLog(DateTime.Now, new Exception("Список ошибок пуст")));

            se.Close();
            exceptionsLoaded = true;
        }
    }

    public class ExceptionsLog
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor.
        /// </summary>
        public ExceptionsLog() { }

        /// <summary>
        /// Entries built this way keep ExceptionType 0.
        /// </summary>
        public ExceptionsLog(DateTime dt, Exception e)
        {
            // Uses the current culture's full date/time pattern. ReadExceptionLog parses it back
            // for sorting.
            Date = dt.ToString("F");
            Message = e.Message;
            StackTrace = e.StackTrace;
        }

        public ExceptionsLog(int excType,DateTime dt, Exception e)
            : this(dt, e)
        {
            // Index into ResourceManager.ExceptionTypeIcon that selects the entry's icon.
            ExceptionType = excType;
        }

        public System.Windows.Media.Imaging.BitmapSource ExceptionIcon
        {
            get { return ResourceManager.ExceptionTypeIcon[ExceptionType]; }
        }

        public int ExceptionType { get; set; }

        public string Date { get; set; }

        public string Message { get; set; }

        public string StackTrace { get; set; }
    }

    /// <summary>
    /// XML root. The serializer writes and reads the public ExcList field.
    /// </summary>
    [Serializable]
    public class ExceptionsListClass 
    {
        public List<ExceptionsLog> ExcList = new List<ExceptionsLog>(); 
    }

}
