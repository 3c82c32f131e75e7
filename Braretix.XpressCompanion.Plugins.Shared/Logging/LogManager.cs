/*
 * Static facade that sends error, toast and trace messages to an ILogger taken from the MvvmCross
 * container when the singleton is first created. Overloads without a logger name use
 * DefaultLogger, and overloads without a level use Debug, before each reaches the matching ILogger
 * call. Toast looks up localized text through IResourceLoader, formats it, shows it, and then
 * traces it at Info.
 */
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using MvvmCross.Platform;

namespace Braretix.XpressCompanion.Plugins.Shared.Logging
{
    public sealed class LogManager
    {
        /// <summary>
        /// Name assigned to DefaultLogger at construction; callers can replace DefaultLogger
        /// afterwards.
        /// </summary>
        public const string DefaultLoggerName = "myDC";

        private static LogManager m_Instance;
        public static LogManager Instance
        {
            get
            {
                // Created on first read, so the logger lookup happens only when a log method is
                // first called.
                if (m_Instance == null)
                {
                    m_Instance = new LogManager();
                }

                return m_Instance;
            }
        }

        private ILogger m_Logger;

        public string DefaultLogger { get; set; }

        private LogManager()
        {
            // Resolved once; a logger registered after the first Instance access is never picked
            // up.
            m_Logger = Mvx.Resolve<ILogger>();
            DefaultLogger = DefaultLoggerName;
        }

        public static void Error(object sender, System.Exception ex)
        {
            Error(sender, Instance.DefaultLogger, ex);
        }
        public static void Error(object sender, System.Exception ex, string extraMessage)
        {
            Error(sender, Instance.DefaultLogger, ex, extraMessage);
        }
        public static void Error(object sender, string loggerName, System.Exception ex)
        {
            // With no logger resolved, the null-conditional call makes every log method a silent
            // no-op.
            Instance.m_Logger?.Error(sender, loggerName, ex);
        }
        public static void Error(object sender, string loggerName, System.Exception ex, string extraMessage)
        {
            // A null or empty extraMessage leaves ex unchanged; otherwise the original exception
            // becomes the InnerException under the new message.
            if (!string.IsNullOrEmpty(extraMessage))
            {
                ex = new System.Exception(extraMessage, ex);
            }
            Error(sender, loggerName, ex);
        }

        public static void Toast(object sender, string resourceKey, params object[] args)
        {
            Toast(sender, Instance.DefaultLogger, resourceKey, args);
        }
        public static void Toast(object sender, string loggerName, string resourceKey, params object[] args)
        {
            string message = Mvx.Resolve<IResourceLoader>().GetString(resourceKey);
            // A params call with no arguments passes an empty array rather than null, so
            // formatting still runs; only an explicit null skips it.
            if (args != null)
            {
                message = string.Format(message, args);
            }

            Instance.m_Logger?.Toast(sender, loggerName, message);
            // Each toast is also written to the trace at Info level.
            Trace(sender, loggerName, LogLevel.Info, message, args);
        }

        public static void Trace(object sender, string message, params object[] args)
        {
            Trace(sender, Instance.DefaultLogger, message, args);
        }
        public static void Trace(object sender, LogLevel level, string message, params object[] args)
        {
            Trace(sender, Instance.DefaultLogger, level, message, args);
        }
        public static void Trace(object sender, string loggerName, string message, params object[] args)
        {
            Trace(sender, loggerName, LogLevel.Debug, message, args);
        }
        public static void Trace(object sender, string loggerName, LogLevel level, string message, params object[] args)
        {
            Instance.m_Logger?.Trace(sender, loggerName, level, message, args);
        }
    }
}
