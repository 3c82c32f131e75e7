/*
 * Holds the database schema version as a SQLite table row, keyed and indexed by that version; its
 * upsert hook does nothing.
 */
using MvvmCross.Plugins.File;
using System;
using Braretix.XpressCompanion.Core.Services.Database;
using SQLite;

namespace Braretix.XpressCompanion.Core.Model
{
    public class ApplicationInfo : IPersistableModel
    {
        [AutoIncrement, PrimaryKey, Indexed("idx_applicationinfo_version", -1)]
        public int Version { get; set; }

        public void OnUpsert(bool insert)
        {
        }
    }
}
