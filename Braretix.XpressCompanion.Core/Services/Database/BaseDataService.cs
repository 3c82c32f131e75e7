using System.Threading.Tasks;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform;
using SQLite;
using System;
using Braretix.XpressCompanion.Core.Model;

namespace Braretix.XpressCompanion.Core.Services.Database
{
	/// <summary>
	/// Base class to implement async data services.
	/// </summary>
    public abstract class BaseDataService : IAsyncBaseDataService
    {
        protected BaseDataService()
        {
        }
            
        #region Methods
        /// <summary>
        /// OnUpsert runs before the write, so the model can set its own fields first. The flag is
        /// true for insert and false for update.
        /// </summary>
        public async Task<int> InsertModelAsync(IPersistableModel model)
        {
            model.OnUpsert(true);
            return await ConnectionAsync.InsertAsync(model);
        }

        public async Task<int> UpdateModelAsync(IPersistableModel model)
        {
            model.OnUpsert(false);
            return await ConnectionAsync.UpdateAsync(model);
        }

        /// <summary>
        /// Unlike insert and update, delete does not call OnUpsert.
        /// </summary>
        public async Task<int> DeleteModelAsync(IPersistableModel model)
        {
            return await ConnectionAsync.DeleteAsync(model);
        }
        #endregion

        #region IAsyncDataService
        /// <summary>
        /// Initialises the DataService to be used in the App.
        /// </summary>
        public virtual void Initialise()
        {
        }

        protected abstract void CheckDatabaseSchema(SQLiteConnection connection);
        protected abstract void MigrateFromVersionToLatest(SQLiteConnection connection, int version);
        /// <summary>
        /// Subclasses supply the connection, and every CRUD method in this class goes through it.
        /// </summary>
        protected abstract SQLiteAsyncConnection ConnectionAsync { get; }
        #endregion

        #region Helper methods
        /// <summary>
        /// Initialises the given instance of SQLiteConnectionString with PRAGMA statements and defauls. This is required after a recovery of the DB
        /// and anytime a connection is opened
        /// </summary>
        /// <param name="connection">The connection to initialise</param> 
        protected virtual void Initialise(SQLiteConnection connection)
        {
            // This runs for every connection passed in, including after a database recovery, so
            // the schema check must be safe to repeat.
            this.CheckDatabaseSchema(connection);
        }
        #endregion
    }
}
