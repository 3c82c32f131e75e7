using System;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Widget;
using Braretix.XpressCompanion.Plugins.Shared.Logging;

namespace Braretix.XpressCompanion.Plugins.Shared.Droid.Logging
{
    /// <summary>
    /// Writes to the Android log under the logger's name, and shows toasts on the main thread.
    /// </summary>
    public class LoggerImpl : ILogger
    {
        public void Error(object sender, string loggerName, Exception ex)
        {
            Log.WriteLine(LogPriority.Error, loggerName, ex.ToString());
        }

        public void Toast(object sender, string loggerName, string message)
        {
            // Toasts may be asked for from any thread, but only the main thread may show one.
            new Handler(Looper.MainLooper).Post(() => Android.Widget.Toast.MakeText(Application.Context, message, ToastLength.Long).Show());
        }

        public void Trace(object sender, string loggerName, LogLevel level, string message, params object[] args)
        {
            // The levels share Android's priority values, from Verbose at 2 to Assert at 7.
            Log.WriteLine((LogPriority)level, loggerName, args == null || args.Length == 0 ? message : string.Format(message, args));
        }
    }
}
