/*
 * Declares the severity levels, Verbose at 2 up to Assert at 7, and the ILogger contract that
 * LogManager forwards to.
 */
using System;

namespace Braretix.XpressCompanion.Plugins.Shared.Logging
{
    public enum LogLevel
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7
    }

    public interface ILogger
    {
        void Error(object sender, string loggerName, Exception ex);
        void Toast(object sender, string loggerName, string message);
        void Trace(object sender, string loggerName, LogLevel level, string message, params object[] args);
    }
}
