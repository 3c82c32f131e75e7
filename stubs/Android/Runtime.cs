// Stand-in for the Android runtime of a device: one main thread with its message queue and
// SynchronizationContext (Looper, Handler), the activity manager (ActivityThread) and the device's
// folders on this machine (setting ANDROID_DEVICE_DIR, default "device/" in the current folder).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;

namespace Android.OS
{
    /// <summary>
    /// Runs one main thread that takes queued actions one at a time. A SynchronizationContext and
    /// Handlers post back onto that thread. An activity stack queues its starts and finishes there
    /// too. Device maps the device's folders to directories on this machine.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();

        private readonly BlockingCollection<Action> m_Queue = new BlockingCollection<Action>();
        private Thread m_Thread;
        private long m_LastWorkTicks = DateTime.UtcNow.Ticks;
        private int m_Running;

        internal static bool IsMainThread => Thread.CurrentThread == MainLooper.m_Thread;

        /// <summary>Starts the main thread; posted work runs on it one item at a time.</summary>
        public static void Prepare()
        {
            // Android's Looper.Prepare makes the calling thread a looper; here it starts a new
            // background thread to act as the main one.
            MainLooper.m_Thread = new Thread(MainLooper.Loop) { IsBackground = true, Name = "main" };
            MainLooper.m_Thread.Start();
        }

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadSynchronizationContext());
            foreach (var action in m_Queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref m_Running, 1);
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // On a device an uncaught exception ends the app; here it is printed and the
                    // loop goes on.
                    Console.Error.WriteLine("crash: " + ex);
                }
                finally
                {
                    Interlocked.Exchange(ref m_LastWorkTicks, DateTime.UtcNow.Ticks);
                    Interlocked.Exchange(ref m_Running, 0);
                }
            }
        }

        internal void Post(Action action) => m_Queue.Add(action);

        /// <summary>Runs the action on the main thread and waits for it.</summary>
        public void Send(Action action)
        {
            if (IsMainThread)
            {
                action();
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(() => { try { action(); } catch (Exception ex) { error = ex; } finally { done.Set(); } });
                done.Wait();
                if (error != null)
                    throw error;
            }
        }

        /// <summary>True when nothing is queued or running and nothing ran for the given time.</summary>
        public bool IsIdle(TimeSpan quiet)
            => m_Queue.Count == 0 && m_Running == 0 && DateTime.UtcNow.Ticks - Interlocked.Read(ref m_LastWorkTicks) > quiet.Ticks;
    }

    internal class MainThreadSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => Looper.MainLooper.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Looper.MainLooper.Send(() => d(state));
    }

    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// The looper is ignored: every Handler posts to the main looper.
        /// </summary>
        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            Looper.MainLooper.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            System.Threading.Tasks.Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => Looper.MainLooper.Post(action));
            return true;
        }
    }
}

namespace Android.App
{
    /// <summary>
    /// The activity manager: starts activities through their lifecycle on the main thread, keeps
    /// them in a stack, and hands a finished activity's result to the one that asked for it.
    /// </summary>
    public static class ActivityThread
    {
        private static readonly List<Activity> m_Stack = new List<Activity>();

        public static IReadOnlyList<Activity> Activities => m_Stack;
        public static Activity Top => m_Stack.LastOrDefault();

        internal static void Start(Intent intent, Activity caller, int requestCode)
        {
            Android.OS.Looper.MainLooper.Post(() =>
            {
                if (intent.Component == null)
                {
                    if (intent.Action == Intent.ActionChooser)
                        PrintMail((Intent)intent.Extras.Values[Intent.ExtraIntent]);
                    if (caller != null && requestCode >= 0)
                        caller.PerformActivityResult(requestCode, Result.Canceled, null);
                    return;
                }
                var previous = Top;
                previous?.PerformPause();
                var activity = (Activity)Activator.CreateInstance(intent.Component, true);
                activity.Intent = intent;
                activity.Caller = caller;
                activity.RequestCode = requestCode;
                m_Stack.Add(activity);
                Console.WriteLine("activity: " + intent.Component.Name);
                activity.PerformCreate();
                activity.PerformResume();
                if (previous != null && previous.NoHistory)
                    Finish(previous);
            });
        }

        /// <summary>The mail app the chooser opens shows the mail it was handed.</summary>
        private static void PrintMail(Intent mail)
        {
            var extras = mail.Extras.Values;
            string Text(string key) => extras.TryGetValue(key, out var value) ? (value is string[] list ? string.Join(", ", list) : value?.ToString()) : string.Empty;
            Console.WriteLine($"mail: to: {Text(Intent.ExtraEmail)}; subject: {Text(Intent.ExtraSubject)}; body: {Text(Intent.ExtraText)}");
            if (extras.TryGetValue(Intent.ExtraStream, out var streams))
                foreach (Android.Net.Uri uri in (IEnumerable<Android.OS.IParcelable>)streams)
                    Console.WriteLine("  attachment: " + uri.LocalPath);
        }

        internal static void Finish(Activity activity)
        {
            Android.OS.Looper.MainLooper.Post(() =>
            {
                if (!m_Stack.Contains(activity))
                    return;
                var wasTop = activity == Top;
                if (wasTop)
                    activity.PerformPause();
                m_Stack.Remove(activity);
                if (activity.Caller != null && activity.RequestCode >= 0 && m_Stack.Contains(activity.Caller))
                    activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                if (wasTop && Top != null)
                {
                    Console.WriteLine("activity: " + Top.GetType().Name);
                    Top.PerformResume();
                }
                activity.PerformDestroy();
            });
        }
    }

    /// <summary>
    /// The device's folders on this machine.
    /// </summary>
    internal static class Device
    {
        public static string Folder(string name)
        {
            var root = Environment.GetEnvironmentVariable("ANDROID_DEVICE_DIR");
            var folder = System.IO.Path.GetFullPath(System.IO.Path.Combine(string.IsNullOrEmpty(root) ? "device" : root, name));
            System.IO.Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
