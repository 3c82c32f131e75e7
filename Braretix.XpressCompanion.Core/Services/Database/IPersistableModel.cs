namespace Braretix.XpressCompanion.Core.Services.Database
{
    /// <summary>
    /// Describe a persistable model.
    /// </summary>
    public interface IPersistableModel
    {
        /// <summary>
        /// Called before the update/insert of a model.
        /// </summary>
        void OnUpsert(bool insert);
    }
}
