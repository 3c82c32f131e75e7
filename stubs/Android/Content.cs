// Stand-in for Android.Content, Android.Content.PM, Android.Content.Res, Android.OS, Android.Net,
// Android.Text, Android.Util and the framework's Manifest and Resource classes: the device's
// context, intents, resources read from the app's Resources folder and Resource class, the
// manifest's versionName; only the members the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string VibratorService = "vibrator";

        private static Resources m_Resources;

        public Resources Resources => m_Resources ?? (m_Resources = new Resources(Application.AppAssembly));
        public Resources.Theme Theme => new Resources.Theme();
        public string PackageName => PackageManager.Manifest.Root.Attribute("package").Value;
        public PackageManager PackageManager { get; } = new PackageManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public Java.IO.File FilesDir => new Java.IO.File(Device.Folder("data/files"));
        public Java.IO.File ExternalCacheDir => new Java.IO.File(Device.Folder("sdcard/Android/data/" + PackageName + "/cache"));

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Only these two names give a service; any other name gives null, where Android returns
        /// the named system service.
        /// </summary>
        public object GetSystemService(string name)
            => name == InputMethodService ? new Android.Views.InputMethods.InputMethodManager() : name == VibratorService ? new Vibrator() : (object)null;

        public void StartActivity(Intent intent) => ActivityThread.Start(intent, null, -1);
    }

    public class ContextWrapper : Context
    {
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
    }

    public class IntentFilter : Java.Lang.Object
    {
        /// <summary>
        /// The action is dropped here, where Android adds it to the filter.
        /// </summary>
        public IntentFilter(string action)
        {
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionDeviceStorageLow = "android.intent.action.DEVICE_STORAGE_LOW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraCc = "android.intent.extra.CC";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public Intent() { }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }
        public Type Component { get; private set; }
        public Android.Net.Uri Data { get; set; }
        public string Scheme => Data?.Scheme;
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras { get; } = new Bundle();

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) => Put(name, value);
        public Intent PutExtra(string name, Intent value) => Put(name, value);
        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) => Put(name, value);

        private Intent Put(string name, object value)
        {
            Extras.Values[name] = value;
            return this;
        }

        public bool HasExtra(string name) => Extras.Values.ContainsKey(name);
        public string GetStringExtra(string name) => Extras.GetString(name);

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>
        /// The title is ignored here; Android also stores it in the chooser intent as its title
        /// extra.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
            => new Intent(ActionChooser).PutExtra(ExtraIntent, target);
    }

    /// <summary>Opens content URIs: a file a provider shares, else the file the URI names.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.LocalPath);
    }

    public interface IDialogInterface
    {
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchAll = 131072
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public int LabelRes { get; set; }
        public string DataDir { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    /// <summary>Reads the app's Properties/AndroidManifest.xml.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static XDocument Manifest => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
            => new PackageInfo { VersionName = Manifest.Root.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android"))?.Value };
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
    }

    /// <summary>
    /// The app's resources: ids are those of its Resource class; strings, layouts and menus are
    /// read from the Resources folder beside it.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        public class Theme : Java.Lang.Object
        {
        }

        private static readonly Dictionary<int, string> m_FrameworkStrings = new Dictionary<int, string> { { Android.Resource.String.Ok, "OK" }, { Android.Resource.String.Cancel, "Cancel" } };

        private readonly Dictionary<int, KeyValuePair<string, string>> m_Names = new Dictionary<int, KeyValuePair<string, string>>();
        private readonly Dictionary<string, int> m_Ids = new Dictionary<string, int>();
        private readonly Dictionary<string, string> m_Strings;

        internal Resources(Assembly appAssembly)
        {
            var resourceClass = appAssembly.GetTypes().First(t => t.Name == "Resource" && !t.IsNested && t.GetNestedType("Layout") != null);
            foreach (var typeClass in resourceClass.GetNestedTypes())
            {
                var type = typeClass.Name.ToLowerInvariant();
                foreach (var field in typeClass.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int) && f.IsLiteral))
                {
                    var id = (int)field.GetRawConstantValue();
                    m_Names[id] = new KeyValuePair<string, string>(type, field.Name);
                    m_Ids[type + "/" + field.Name] = id;
                }
            }
            m_Strings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "Strings.xml")).Root.Elements("string")
                .ToDictionary(e => e.Attribute("name").Value, e => e.Value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n"));
        }

        public string GetString(int id)
        {
            if (m_FrameworkStrings.TryGetValue(id, out var framework))
                return framework;
            KeyValuePair<string, string> name;
            if (!m_Names.TryGetValue(id, out name) || name.Key != "string" || !m_Strings.TryGetValue(name.Value, out var text))
                throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
            return text;
        }

        /// <summary>
        /// defPackage is ignored, so ids come only from the app's Resource class; as on Android, an
        /// unknown name gives 0.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
            => m_Ids.TryGetValue(defType + "/" + name, out var id) ? id : 0;

        /// <summary>The name of a resource id, as the code's Resource class gives it.</summary>
        public string GetResourceEntryName(int id) => m_Names.TryGetValue(id, out var name) ? name.Value : id == Android.Resource.Id.Home ? "home" : null;

        /// <summary>The XML of a layout or menu resource.</summary>
        internal XDocument GetXml(int id)
        {
            var name = m_Names[id];
            return XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", name.Key, name.Value + ".xml"));
        }

        /// <summary>The id or text an attribute refers to: "@+id/x", "@id/x", "@menu/x", "@string/x".</summary>
        internal int GetReferencedId(string reference)
        {
            var parts = reference.TrimStart('@', '+').Split('/');
            return GetIdentifier(parts[1], parts[0], null);
        }

        internal string GetText(string value)
            => value != null && value.StartsWith("@string/") ? GetString(GetReferencedId(value)) : value;

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public string GetString(string key) => Values.TryGetValue(key, out var value) ? value as string : null;
    }

    public interface IParcelable
    {
    }

    public interface IBinder
    {
    }

    public enum BuildVersionCodes
    {
        N = 24,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed values: the stub always reports Android 9, API level 28, where Android reports
            /// the device's own version.
            /// </summary>
            public const string Release = "9";
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Device.Folder("sdcard"));
    }

    /// <summary>The device has no vibrator.</summary>
    public class Vibrator : Java.Lang.Object
    {
        public bool HasVibrator => false;
        public void Cancel() { }
        public void Vibrate(long milliseconds) { }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, IParcelable
    {
        private readonly string m_Text;

        private Uri(string text, string localPath)
        {
            m_Text = text;
            LocalPath = localPath;
        }

        /// <summary>
        /// A text with no colon gives an empty scheme here, where Android gives null for a URI
        /// without a scheme.
        /// </summary>
        public string Scheme => m_Text.Substring(0, Math.Max(0, m_Text.IndexOf(':')));

        /// <summary>For a file URI, the file's path.</summary>
        public string Path => new System.Uri(m_Text).LocalPath;

        /// <summary>The file on this machine that the URI stands for.</summary>
        internal string LocalPath { get; private set; }

        public static Uri Parse(string uriString)
            => new Uri(uriString, uriString.StartsWith("file:") ? new System.Uri(uriString).LocalPath : uriString.Substring(uriString.IndexOf("://") + 3));

        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri, file.AbsolutePath);

        /// <summary>A content URI of a provider, standing for the given file.</summary>
        internal static Uri ForContent(string authority, Java.IO.File file) => new Uri("content://" + authority + "/" + System.IO.Path.GetFileName(file.Path), file.Path);

        public override string ToString() => m_Text;
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        private class Spanned : Java.Lang.Object, ISpanned
        {
            private readonly string m_Text;

            /// <summary>
            /// Holds plain text only; Android's result keeps styling as spans and decodes entities
            /// such as &amp;amp;, which FromHtml here leaves as written.
            /// </summary>
            public Spanned(string text)
            {
                m_Text = text;
            }

            public override string ToString() => m_Text;
        }

        /// <summary>The text of the markup, tags left out.</summary>
        public static ISpanned FromHtml(string source) => new Spanned(System.Text.RegularExpressions.Regex.Replace(source, "<[^>]*>", string.Empty));
    }
}

namespace Android.Util
{
    /// <summary>The device log, written to standard error.</summary>
    public static class Log
    {
        /// <summary>
        /// Returns 0 here, where Android returns the number of bytes written to the log.
        /// </summary>
        public static int WriteLine(Android.Util.LogPriority priority, string tag, string msg)
        {
            Console.Error.WriteLine($"{priority.ToString()[0]}/{tag}: {msg}");
            return 0;
        }
    }

    public enum LogPriority
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's own resource ids.</summary>
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }

        public static class String
        {
            public const int Cancel = 17039360;
            public const int Ok = 17039370;
        }
    }
}
