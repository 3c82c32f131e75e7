// Stand-in for MvvmCross.Platform (IoC, plugins, bootstrap, weak subscriptions, main thread
// dispatch): only the members this project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Platform
{
    /// <summary>
    /// Static facade over the current IoC container.
    /// </summary>
    public static class Mvx
    {
        public static T Resolve<T>() where T : class => (T)MvxSimpleIoCContainer.Instance.Resolve(typeof(T));
        public static bool CanResolve<T>() where T : class => MvxSimpleIoCContainer.Instance?.CanResolve(typeof(T)) == true;

        /// <summary>A new instance of TType on every resolve.</summary>
        public static void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => IocConstruct(typeof(TType)));

        public static void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
            => MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => constructor());

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
            => MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => instance);

        /// <summary>The factory runs on the first resolve; that instance is kept.</summary>
        public static void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            var lazy = new Lazy<TInterface>(constructor);
            MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => lazy.Value);
        }

        public static void ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => RegisterSingleton<TInterface>((TInterface)IocConstruct(typeof(TType)));

        /// <summary>Builds a type through its first public constructor, resolving its parameters.</summary>
        public static object IocConstruct(Type type)
        {
            var constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .OrderBy(c => c.IsPublic ? 0 : 1).ThenBy(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => MvxSimpleIoCContainer.Instance.Resolve(p.ParameterType)).ToArray());
        }
    }
}

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer
    {
        /// <summary>
        /// Initialize always replaces this with a new, empty container and drops every earlier
        /// registration. MvvmCross's Initialize instead returns the existing container when one is
        /// already set.
        /// </summary>
        public static MvxSimpleIoCContainer Instance { get; private set; }

        private readonly Dictionary<Type, Func<object>> m_Resolvers = new Dictionary<Type, Func<object>>();

        /// <summary>Starts an empty container; a new setup begins with this.</summary>
        public static MvxSimpleIoCContainer Initialize() => Instance = new MvxSimpleIoCContainer();

        public void Register(Type type, Func<object> resolver)
        {
            lock (m_Resolvers) m_Resolvers[type] = resolver;
        }

        public bool CanResolve(Type type)
        {
            lock (m_Resolvers) return m_Resolvers.ContainsKey(type);
        }

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (m_Resolvers)
            {
                // An unregistered type throws InvalidOperationException in this stub. MvvmCross
                // throws its own MvxIoCResolveException instead.
                if (!m_Resolvers.TryGetValue(type, out resolver))
                    throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            }
            return resolver();
        }
    }

    public class ServiceTypeAndImplementationTypePair
    {
        public List<Type> ServiceTypes { get; set; }
        public Type ImplementationType { get; set; }
    }

    public static class MvxTypeExtensions
    {
        /// <summary>Non-abstract types with a public constructor.</summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
            => assembly.GetTypes().Where(t => !t.IsAbstract && !t.IsInterface && t.GetConstructors().Any());

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
            => types.Where(t => t.Name.EndsWith(endingWith));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair { ServiceTypes = t.GetInterfaces().ToList(), ImplementationType = t });

        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                var lazy = new Lazy<object>(() => Mvx.IocConstruct(pair.ImplementationType));
                foreach (var serviceType in pair.ServiceTypes)
                    MvxSimpleIoCContainer.Instance.Register(serviceType, () => lazy.Value);
            }
        }
    }
}

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<T>() where T : IMvxPluginLoader;
        void EnsurePlatformAdaptionLoaded<T>() where T : IMvxPluginLoader;
    }

    /// <summary>
    /// Loads a plugin through its loader's static Instance, and its platform side by convention:
    /// type N.Droid.Plugin in assembly A.Droid for a loader in namespace N of assembly A.
    /// </summary>
    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly string m_PlatformSuffix;
        private readonly HashSet<Type> m_Loaded = new HashSet<Type>();
        private readonly HashSet<Type> m_PlatformLoaded = new HashSet<Type>();

        public MvxPluginManager(string platformSuffix)
        {
            m_PlatformSuffix = platformSuffix;
        }

        public void EnsurePluginLoaded<T>() where T : IMvxPluginLoader
        {
            if (!m_Loaded.Add(typeof(T)))
                return;
            var instance = typeof(T).GetField("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                ?? typeof(T).GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
            ((IMvxPluginLoader)instance).EnsureLoaded();
        }

        public void EnsurePlatformAdaptionLoaded<T>() where T : IMvxPluginLoader
        {
            if (!m_PlatformLoaded.Add(typeof(T)))
                return;
            var assembly = Assembly.Load(typeof(T).Assembly.GetName().Name + m_PlatformSuffix);
            var pluginType = assembly.GetType(typeof(T).Namespace + m_PlatformSuffix + ".Plugin", true);
            ((IMvxPlugin)Activator.CreateInstance(pluginType)).Load();
        }
    }

    public interface IMvxBootstrapAction
    {
        void Run();
    }

    public class MvxPluginBootstrapAction<TPlugin> : IMvxBootstrapAction where TPlugin : IMvxPluginLoader
    {
        public virtual void Run()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePluginLoaded<TPlugin>();
        }
    }
}

namespace MvvmCross.Platform.Platform
{
    /// <summary>
    /// Runs every bootstrap action class of an assembly, as setup does for the app assembly.
    /// </summary>
    public class MvxBootstrapRunner
    {
        public virtual void Run(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
                ((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();
        }
    }
}

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}

namespace MvvmCross.Platform.WeakSubscription
{
    /// <summary>
    /// Forwards the source's CollectionChanged to a handler whose target is held weakly, so the
    /// subscription does not keep the subscriber alive.
    /// </summary>
    public class MvxNotifyCollectionChangedEventSubscription : IDisposable
    {
        private readonly INotifyCollectionChanged m_Source;
        private readonly WeakReference m_Target;
        private readonly MethodInfo m_Method;

        public MvxNotifyCollectionChangedEventSubscription(INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> handler)
        {
            m_Source = source;
            m_Target = new WeakReference(handler.Target);
            m_Method = handler.Method;
            m_Source.CollectionChanged += OnSourceCollectionChanged;
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var target = m_Target.Target;
            if (target == null && !m_Method.IsStatic)
            {
                Dispose();
                return;
            }
            ((EventHandler<NotifyCollectionChangedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<NotifyCollectionChangedEventArgs>), target, m_Method))(sender, e);
        }

        public void Dispose()
        {
            m_Source.CollectionChanged -= OnSourceCollectionChanged;
        }
    }

    public static class MvxWeakSubscriptionExtensionMethods
    {
        public static MvxNotifyCollectionChangedEventSubscription WeakSubscribe(this INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
            => new MvxNotifyCollectionChangedEventSubscription(source, eventHandler);
    }
}

namespace MvvmCross.Platform.IoC
{
    /// <summary>Keeps a view out of the view model to view lookup.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxUnconventionalAttribute : Attribute
    {
    }
}

namespace MvvmCross.Platform.Converters
{
    /// <summary>Converts bound values; the app's bindings use none.</summary>
    public interface IMvxValueConverter
    {
    }
}
