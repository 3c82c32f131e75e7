using System;
using System.Diagnostics;
using System.IO;

namespace Braretix.XpressCompanion.Tests
{
    /// <summary>
    /// Runs the app from the README's start, in a process of its own, on a device folder of the
    /// test's, with the given lines as what the user does; returns what the user saw.
    /// </summary>
    public static class AppRun
    {
        public static string NewDevice()
        {
            var folder = Path.Combine(Path.GetTempPath(), "xpresscompanion-device-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Run(string device, string input, string file = null)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = device };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll"));
            if (file != null)
                start.ArgumentList.Add(file);
            start.Environment["ANDROID_DEVICE_DIR"] = device;
            using (var process = Process.Start(start))
            {
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
