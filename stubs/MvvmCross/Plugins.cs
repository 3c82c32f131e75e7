// Stand-in for the MvvmCross plugins Messenger, File, Email, Sqlite and Json (portable sides):
// only the members this project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using SQLite;

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action m_Unsubscribe;

        public MvxSubscriptionToken(Action unsubscribe)
        {
            m_Unsubscribe = unsubscribe;
        }

        public void Dispose() => m_Unsubscribe();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    /// <summary>
    /// Delivers each message, on the publishing thread, to the subscribers of its type. A weak
    /// subscription ends once its subscriber is collected.
    /// </summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly List<KeyValuePair<Type, Func<object, bool>>> m_Subscriptions = new List<KeyValuePair<Type, Func<object, bool>>>();

        /// <summary>
        /// The tag is ignored here. MvvmCross stores it so that subscriptions can be counted by
        /// tag; it does not change delivery there either.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            Func<object, bool> deliver;
            if (reference == MvxReference.Strong || deliveryAction.Target == null)
            {
                deliver = message => { deliveryAction((TMessage)message); return true; };
            }
            else
            {
                // In this stub a weak subscription lasts as long as the object behind the
                // delegate. The MvvmCross hub holds the delegate itself weakly and the token keeps
                // it alive, so there a weak subscription can end once its token is collected, even
                // while the subscriber lives.
                var target = new WeakReference(deliveryAction.Target);
                var method = deliveryAction.Method;
                deliver = message =>
                {
                    var subscriber = target.Target;
                    if (subscriber == null)
                        return false;
                    ((Action<TMessage>)Delegate.CreateDelegate(typeof(Action<TMessage>), subscriber, method))((TMessage)message);
                    return true;
                };
            }
            var subscription = new KeyValuePair<Type, Func<object, bool>>(typeof(TMessage), deliver);
            lock (m_Subscriptions) m_Subscriptions.Add(subscription);
            return new MvxSubscriptionToken(() => { lock (m_Subscriptions) m_Subscriptions.Remove(subscription); });
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<KeyValuePair<Type, Func<object, bool>>> subscriptions;
            lock (m_Subscriptions) subscriptions = m_Subscriptions.Where(s => s.Key == message.GetType()).ToList();
            foreach (var subscription in subscriptions)
            {
                if (!subscription.Value(message))
                    lock (m_Subscriptions) m_Subscriptions.Remove(subscription);
            }
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }
    }
}

namespace MvvmCross.Plugins.File
{
    /// <summary>
    /// Files over System.IO; each platform says where a relative path lies through FullPath.
    /// </summary>
    public abstract class MvxFileStoreBase
    {
        public void EnsureFolderExists(string folderPath) => Directory.CreateDirectory(FullPath(folderPath));

        public void DeleteFile(string path)
        {
            if (System.IO.File.Exists(FullPath(path)))
                System.IO.File.Delete(FullPath(path));
        }

        public Task WriteFileAsync(string path, string contents) => System.IO.File.WriteAllTextAsync(FullPath(path), contents);

        public Stream OpenRead(string path) => System.IO.File.OpenRead(FullPath(path));

        protected abstract string FullPath(string path);
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded() => Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
    }
}

namespace MvvmCross.Plugins.Email
{
    public class EmailAttachment
    {
        public Stream Content { get; set; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
    }

    public interface IMvxComposeEmailTaskEx
    {
        void ComposeEmail(IEnumerable<string> to, IEnumerable<string> cc = null, string subject = null, string body = null, bool isHtml = false, IEnumerable<EmailAttachment> attachments = null, string dialogTitle = null);
    }

    /// <summary>The app registers its own composer, so loading registers nothing.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        /// <summary>
        /// Unlike this empty loader, the MvvmCross Email plugin's loader loads its platform side,
        /// which registers the compose email task.
        /// </summary>
        public void EnsureLoaded()
        {
        }
    }
}

namespace MvvmCross.Plugins.Json
{
    /// <summary>Nothing in the app serializes JSON, so loading registers nothing.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        /// <summary>
        /// The MvvmCross Json plugin's loader registers a JSON converter and text serializer; this
        /// one leaves the container untouched.
        /// </summary>
        public void EnsureLoaded()
        {
        }
    }
}

namespace MvvmCross.Plugins.Sqlite
{
    public interface IMvxSqliteConnectionFactory
    {
        SQLiteConnection GetConnection(string databaseName, bool storeDateTimeAsTicks = true);
        SQLiteAsyncConnection GetAsyncConnection(string databaseName, bool storeDateTimeAsTicks = true);
    }

    /// <summary>Connections over sqlite-net to database files in one folder.</summary>
    public class MvxSqliteConnectionFactory : IMvxSqliteConnectionFactory
    {
        private readonly string m_Folder;

        public MvxSqliteConnectionFactory(string folder)
        {
            m_Folder = folder;
        }

        public SQLiteConnection GetConnection(string databaseName, bool storeDateTimeAsTicks = true)
            => new SQLiteConnection(Path.Combine(m_Folder, databaseName), storeDateTimeAsTicks);

        public SQLiteAsyncConnection GetAsyncConnection(string databaseName, bool storeDateTimeAsTicks = true)
            => new SQLiteAsyncConnection(Path.Combine(m_Folder, databaseName), storeDateTimeAsTicks);
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded() => Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
    }
}
