/*
 * Loads the MvvmCross SQLite plugin during setup through its plugin loader.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Sqlite;

namespace Braretix.XpressCompanion.Droid.Bootstrap
{
    public class SqlitePluginBootstrap 
        : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
