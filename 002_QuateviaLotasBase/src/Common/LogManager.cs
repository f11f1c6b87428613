/*
 * Writes application traces through three log4net loggers: an indented, timestamped debug trace, a
 * fatal-error log and a SQL log. The static constructor runs once, creates the trace folder under
 * the user's application data folder, loads the log4net configuration and points each file
 * appender at its own file there. The debug trace keeps a shared nesting depth in static fields,
 * moved by messages beginning with "[start]" and "[stop]" and cleared by ResetTrace.
 */
using System;
using System.Configuration;
using System.IO;

namespace Quatevia.LotasBase.Common
{
    /// <summary>
    /// Class LogManager pour la gestion des traces
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// _log Logger gérant les traces
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger("Normal");
        private static readonly log4net.ILog _logfatalerror = log4net.LogManager.GetLogger("FatalError");
        private static readonly log4net.ILog _logsql = log4net.LogManager.GetLogger("SQL");

        /// <summary>
        /// Shared trace state: niveau is the indentation depth, four spaces per level. bstart and
        /// bstop record whether the last marker was a "[start]" or a "[stop]", so that repeated
        /// markers of one kind move the depth by one step, not two.
        /// </summary>
        private static int niveau = 0;
        private static bool bstart = false;
        private static bool bstop = false;

        /// <summary>
        /// Constructeur avec initialisation du fichier de traces
        /// (Nom du fichier dans le fichier de configuration *.config)
        /// </summary>
        public static string TraceFileName;
        static LogManager()
        {
            // Any exception during setup is swallowed, so the type still loads and the loggers
            // keep whatever setup log4net was left with.
            try
            {
                // The parts are joined with no separator, so the two app settings must supply
                // their own backslashes.
                string rep = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ConfigurationManager.AppSettings["dirTRACE"] + ConfigurationManager.AppSettings["DIRECTORY_LOG"];
                if (!Directory.Exists(rep))
                    Directory.CreateDirectory(rep);
                log4net.Config.XmlConfigurator.Configure();

                // Each appender's File is replaced by a path in the trace folder chosen from its
                // name, and ActivateOptions then applies it.
                foreach (log4net.Appender.RollingFileAppender app in _log.Logger.Repository.GetAppenders())
                {
                    string repName = "";
                    if ((app as log4net.Appender.AppenderSkeleton).Name == "LOGFILE")
                    {
                        // repname
                        repName = @"\Trace" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt";
                        // TraceFileName gets only the relative part, starting with a backslash.
                        // The date is read once here, so one run keeps writing to the file of the
                        // day it started.
                        TraceFileName =repName;
                    }
                    else if ((app as log4net.Appender.AppenderSkeleton).Name == "FATALERROR")
                    {
                        repName = @"\FatalError.txt";
                    }
                    else if ((app as log4net.Appender.AppenderSkeleton).Name == "SQL")
                    {
                        repName = @"\TrameSQL.txt";
                    }
                    (app as log4net.Appender.FileAppender).File = rep + repName;
                    app.ActivateOptions();
                }
                niveau = 0;
                bstart = false;
                bstop = false;
            }
            catch  
            {
            }
        }

        /// <summary>
        /// Clears the depth and the marker flags, for example after an unbalanced run of markers.
        /// </summary>
        public static void ResetTrace()
        {
            niveau = 0;
            bstart = false;
            bstop = false;
        }
        /// <summary>
        /// Méthode d’écriture dans le fichier trace en mode "Debug"
        /// </summary>
        /// <param name="message">Message de trace</param>
        public static void trace(string message)
        {
                        
            
            // Example from depth 0: "[start]" is written with 4 spaces and leaves depth 2, and a
            // plain message follows with 8. A "[stop]" then drops the depth to 1 for its own line
            // (4 spaces) and to 0 after it. After an earlier "[start]", this decrement cancels the
            // next increment, so a nested marker lines up with the messages before it. message
            // must not be null.
            if (message.StartsWith("[start]") && bstart)
            {
                niveau--;
                if (niveau < 0)
                {
                    niveau = 0;
                }
            }
            if (message.StartsWith("[start]"))
            {
                niveau++;
                bstart = true;
                bstop = false;
            }
            else if (message.StartsWith("[stop]") && !bstop)
            {
                niveau--;
                bstop = true;
                bstart = false;
                // Clamped at zero because PadLeft throws on a negative width.
                if (niveau < 0)
                {
                    niveau = 0;
                }
            }
            string niveauZone = "";
            niveauZone = niveauZone.PadLeft( niveau * 4 );  
            _log.Debug(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss : ")  + niveauZone + message);
            if (message.StartsWith("[start]"))
            {
                niveau++;
                return;
            }
            else if (message.StartsWith("[stop]"))
            {
                niveau--;
                if (niveau < 0)
                {
                    niveau = 0;
                }
            }
        }
        /// <summary>
        /// Uses only the given level; the parameter hides the shared field, so the nesting state is
        /// neither read nor changed.
        /// </summary>
        public static void trace(string message, int niveau)
        {
            string niveauZone = "";
            niveauZone = niveauZone.PadLeft(niveau * 4);  
            _log.Debug(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss : ") + niveauZone + message);
            
        }
        /// <summary>
        /// Méthode d’écriture dans le fichier trace en mode "Fatal"
        /// </summary>
        /// <param name="message">Message de trace</param>
        public static void fatal(string message)
        {
            _logfatalerror.Fatal(message);
        }
        /// <summary>
        /// Méthode d’écriture dans le fichier trace en mode "Info"
        /// </summary>
        /// <param name="query">Message de trace</param>
        public static void query(string query)
        {
            _logsql.Info(query );
        }


    }
}
