namespace Braretix.XpressCompanion.Plugins.Shared.Resources
{
    public interface IResourceLoader
    {
        /// <summary>
        /// Gets the localized string.
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="stringKey">String key.</param>
        string GetString(string stringKey);
    }
}
