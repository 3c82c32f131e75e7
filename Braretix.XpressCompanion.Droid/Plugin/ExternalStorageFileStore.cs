/*
 * Resolves each file store path against the external storage root, so plugin reads and writes go
 * there.
 */
using MvvmCross.Plugins.File.Droid;
using System.IO;
using Java.IO;

using Android.OS;

using File = Java.IO.File;

namespace Braretix.XpressCompanion.Droid.Plugin
{
	public class ExternalStorageFileStore : MvxAndroidFileStore
	{
		protected override string FullPath(string path)
		{
			return Path.Combine(Environment.ExternalStorageDirectory.AbsolutePath, path);
		}
	}
}
