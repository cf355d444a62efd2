using System;
using System.IO;
using dalviLio.Internal;

namespace dalviLio.General
{
    /// <summary>
    /// Třída pro jednoduchý zápis do logovacího souboru
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Cesta k souboru
        /// </summary>
        private string path;

        /// <summary>
        /// Maximální povolený počet řádek
        /// 0=neomezeno
        /// </summary>
        private Int32 limit;
        /// <summary>
        /// Serializes writes made through this instance only; other Log instances or processes
        /// writing the same file are not covered by this lock.
        /// </summary>
        private object lockFile = new object();
        /// <summary>
        /// Vytvoří třídu pro logování
        /// </summary>
        /// <param name="path">Cesta na log soubor</param>
        public Log(string path)
        {
            Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            this.path = path;
        }
        /// <summary>
        /// Vytvoří třídu pro logování
        /// </summary>
        /// <param name="path">Cesta na log soubor</param>
        /// <param name="limit">Omezení délky souboru v řádkách. Po automatickém zkrácení zůstane soubor zkrácen na 75% z limitu.</param>
        public Log(string path, Int32 limit)
            : this(path)
        {
            this.limit = limit;
            // Trimming runs only here, once per construction; Write never checks the limit, so the
            // file can grow past it until the next Log with a limit is created.
            this.CheckSize();
        }
        /// <summary>
        /// Vrací cestu na log soubor
        /// </summary>
        public string Path
        {
            get { return path; }
        }

        /// <summary>
        /// Provede zápis zprávy s datem a časem
        /// </summary>
        /// <param name="message"></param>
        public void Write(string message)
        {
            // Logging never throws to the caller; any I/O failure, such as a locked file, loses
            // the message silently.
            try
            {
                lock (lockFile)
                {
                    using (StreamWriter w = new StreamWriter(path, true))
                    {
                        w.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + ": " + message);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Provede zápis výjimky s datem a časem a stack trace do souboru
        /// </summary>
        /// <param name="id">ID kontextu</param>
        /// <param name="exception">Výjimka k logvání</param>
        public void Write(string id, Exception exception)
        {
            try
            {
                lock(lockFile){
                    using(StreamWriter w = new StreamWriter(path, true)){
                        w.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + ": " + id + ">>" + exception.Message + "-" + exception.StackTrace);
                    }
                }
            }catch(Exception){}
        }
        /// <summary>
        /// Zkroatí soubor , pokud je to nutné (podle omezení limitu)
        /// </summary>
        private void CheckSize()
        {
            try
            {
                // A limit of 0, the default from the single-argument constructor, or any negative
                // value disables trimming.
                if (limit > 0)
                {
                    if (File.Exists(path))
                    {

                        string[] lines = File.ReadAllLines(path);
                        if (lines.Length > limit)
                        {
                            // Keeps the newest ceil(limit * 0.75) lines. For example, limit 100
                            // with 150 lines removes 75 and keeps 75; limit 3 keeps ceil(2.25) =
                            // 3.
                            Int32 remove = lines.Length - (Int32)Math.Ceiling(((double)limit) * 0.75);
                            string[] keptLines = new string[lines.Length - remove];
                            Array.Copy(lines, remove, keptLines, 0, lines.Length - remove);
                            File.WriteAllLines(path, keptLines);
                        }
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
