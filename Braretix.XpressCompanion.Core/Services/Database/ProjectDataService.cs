using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using MvvmCross.Platform;
using MvvmCross.Plugins.Sqlite;
using SQLite;

namespace Braretix.XpressCompanion.Core.Services.Database
{
    /// <summary>
    /// Singleton data service over the project database; the synchronous connection is used only
    /// for schema setup, the transactional merge and clearing, while everything else goes through
    /// the shared async connection.
    /// </summary>
    public class ProjectDataService : BaseDataService, IAsyncProjectDataService
    {
        #region Singleton pattern
        // True private static singleton instance.
        private static ProjectDataService m_Instance;

        // Using a double lock pattern to lock the object in memory
        private static object m_SyncRoot = new Object();

        /// <summary>
        /// Creates a True Generic singleton instance.
        /// </summary>
        public static ProjectDataService Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    lock (m_SyncRoot)
                    {
                        if (m_Instance == null)
                            m_Instance = new ProjectDataService();
                    }
                }
                return m_Instance;
            }
        }
        #endregion Singleton pattern

        #region Declarations
        // Database definition.
        private const string DatabaseName = "xpresscompanion.sqlite";
        private const int Version = 1;

        // Standard connection object.
        private SQLiteAsyncConnection m_ConnectionAsync;
        #endregion Declarations

        #region Properties
        #endregion Properties

        #region Events
        #endregion Events

        #region Methods
        /// <summary>
        /// Private non-default constructor, used to prevent unauthorized instantiation.
        /// </summary>
        private ProjectDataService()
        {
            Initialise();
        }

        protected override SQLiteAsyncConnection ConnectionAsync
        {
            get { return m_ConnectionAsync; }
        }
        #region Initial setup

        /// <summary>
        /// Initialises the overall database service.
        /// </summary>
        public override void Initialise()
        {
            // Open the database, and, if needed, create the tables.
            using (SQLiteConnection connection = Mvx.Resolve<IMvxSqliteConnectionFactory>().GetConnection(DatabaseName, storeDateTimeAsTicks: true))
            {
                // Initialise the database
                base.Initialise(connection);
            }

            // The async connection is opened only after the schema check has finished on the
            // short-lived synchronous connection, so async callers always see the created tables.
            m_ConnectionAsync = Mvx.Resolve<IMvxSqliteConnectionFactory>().GetAsyncConnection(DatabaseName, storeDateTimeAsTicks: true);
        }

        /// <summary>
        /// Checks the database schema version and migrates it to the latest if needed.
        /// </summary>
        protected override void CheckDatabaseSchema(SQLiteConnection connection)
        {
            // Defaults to the current version so that a recreated database is treated as already
            // up to date when the migration runs in the finally block.
            int existingVersion = Version;

            try
            {
                // First() throws when the table is empty or missing, which sends an unreadable or
                // empty database to the recreate path.
                ApplicationInfo applicationInfo = connection.Table<ApplicationInfo>().First();
                existingVersion = applicationInfo.Version;
            }
            // If something didn't work, we'll regenerate the database from scratch.
            catch (Exception)
            {
                // In certain versions of the app (1.3 and below)
                // we can encounter on some platforms a bug that corrupts the database.
                // In that case, we don't check for migration and simply recreate the database.
                // (It should never happen, but in any case, clients prefer destructive update
                // risks over unusable application and databases)
                // The application will have to prompt the user for an explicit data
                // migration in some of those cases.
                // DO NOT RENAME TABLES!
                connection.DropTable<Device>();
                // Tables are dropped and recreated by their type names, so renaming a model class
                // would leave the old table behind and start an empty one.
                connection.DropTable<ApplicationInfo>();
                connection.CreateTable<ApplicationInfo>();
                connection.CreateTable<Device>();
                connection.Insert(new ApplicationInfo() { Version = Version });
            }
            finally
            {
                // Runs on both paths, after a successful read with the stored version and after a
                // rebuild with the current version.
                MigrateFromVersionToLatest(connection, existingVersion);
            }
        }

        protected override void MigrateFromVersionToLatest(SQLiteConnection connection, int version)
        {
            // No database migration to do for this DB.
        }
        #endregion Initial setup

        public async Task<ApplicationInfo> GetApplicationInfoAsync()
        {
            // Throws if no ApplicationInfo row exists; the schema check normally guarantees one.
            return await ConnectionAsync.Table<ApplicationInfo>().FirstAsync();
        }

        public async Task<List<Device>> GetDeviceListAsync()
        {
            return await ConnectionAsync.Table<Device>().ToListAsync();
        }

        public async Task<Device> GetDeviceByIdAsync(int id)
        {
            Device foundDevice = await ConnectionAsync.Table<Device>().Where(d => d.Id == id).FirstOrDefaultAsync();
            return foundDevice;
        }

        public async Task<Device> GetDeviceByHostnameAsync(string hostname)
        {
            Device foundDevice = await ConnectionAsync.Table<Device>().Where(d => d.Hostname == hostname).FirstOrDefaultAsync();
            return foundDevice;
        }

        public async Task<Device> GetDeviceByMacAddressAsync(string macAddress)
        {
            Device foundDevice = await ConnectionAsync.Table<Device>().Where(d => d.MacAddress == macAddress).FirstOrDefaultAsync();
            return foundDevice;
        }

        public async System.Threading.Tasks.Task ClearDeviceInfoListAsync()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Uses a separate synchronous connection on a worker thread, closed once done; the
                // returned deleted-row count is discarded.
                using (SQLiteConnection connection = Mvx.Resolve<IMvxSqliteConnectionFactory>().GetConnection(DatabaseName, storeDateTimeAsTicks: true))
                {
                    return connection.DeleteAll<Device>();
                }
            });
        }

        /// <summary>
        /// Deletes run first, then inserts, then updates, all inside one transaction. Returns false
        /// if any step throws, after rolling back.
        /// </summary>
        public bool MergeDeviceListTransaction(List<Device> devicesToAdd, List<Device> devicesToUpdate, List<int> devicesToRemove)
        {
            bool transactionSuccessful = true;

            using (SQLiteConnection transactionConnection = Mvx.Resolve<IMvxSqliteConnectionFactory>().GetConnection(DatabaseName, storeDateTimeAsTicks: true))
            {
                try
                {
                    transactionConnection.RunInTransaction(() =>
                    {
                        foreach (int id in devicesToRemove)
                        {
                            transactionConnection.Delete<Device>(id);
                        }
                        transactionConnection.InsertAll(devicesToAdd, runInTransaction: true);
                        transactionConnection.UpdateAll(devicesToUpdate, runInTransaction: true);
                    });
                }
                catch (Exception)
                {
                    // RunInTransaction has rolled back before it rethrew; rolling back here too
                    // does nothing more. The exception is swallowed here, so callers learn of a
                    // failure only through the returned flag and must not touch the in-memory list
                    // when it is false.
                    transactionConnection.Rollback();
                    transactionSuccessful = false;
                }
            }

            return transactionSuccessful;
        }
        #endregion Methods
    }
}
