using Android.App;
using Braretix.XpressCompanion.Plugins.Shared.Resources;

namespace Braretix.XpressCompanion.Plugins.Shared.Droid.IoCResources
{
    /// <summary>
    /// Looks a string key up among the app's string resources.
    /// </summary>
    public class ResourceLoaderImpl : IResourceLoader
    {
        public string GetString(string stringKey)
        {
            var context = Application.Context;
            return context.Resources.GetString(context.Resources.GetIdentifier(stringKey, "string", context.PackageName));
        }
    }
}
