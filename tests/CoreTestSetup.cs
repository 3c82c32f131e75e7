using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.Services.Import;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Sqlite;
using Xunit;

// The core keeps its project and database in singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Braretix.XpressCompanion.Tests
{
    /// <summary>
    /// The core's services over a real SQLite file in a temporary folder; resource strings are
    /// their keys, and what the view models show or close is recorded.
    /// </summary>
    public static class CoreTestSetup
    {
        public static readonly List<object> Shown = new List<object>();

        static CoreTestSetup()
        {
            var folder = Path.Combine(Path.GetTempPath(), "xpresscompanion-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IMvxSqliteConnectionFactory>(new MvxSqliteConnectionFactory(folder));
            Mvx.RegisterSingleton<IResourceLoader>(new KeyResourceLoader());
            Mvx.RegisterSingleton<IMvxViewDispatcher>(new RecordingViewDispatcher());
            MvvmCross.Plugins.Messenger.PluginLoader.Instance.EnsureLoaded();
        }

        /// <summary>Empties the stored list and stores the given devices.</summary>
        public static async Task StoreAsync(params Device[] devices)
        {
            Shown.Clear();
            await ProjectManager.Instance.ClearDevicesAsync();
            foreach (var device in devices)
                await ProjectManager.Instance.AddDeviceAsync(device);
        }

        public static Task<ImportResult> ImportAsync(string csv)
        {
            ImportManager.StreamFactoryFunc = () => new MemoryStream(Encoding.UTF8.GetBytes(csv));
            return ProjectManager.Instance.ImportDeviceListAsync();
        }

        private class KeyResourceLoader : IResourceLoader
        {
            public string GetString(string stringKey) => stringKey;
        }

        private class RecordingViewDispatcher : IMvxViewDispatcher
        {
            public bool ShowViewModel(MvxViewModelRequest request) { Shown.Add(request); return true; }
            public bool ChangePresentation(MvxPresentationHint hint) { Shown.Add(hint); return true; }
            public bool RequestMainThreadAction(Action action, bool maskExceptions = true) { action(); return true; }
        }
    }
}
