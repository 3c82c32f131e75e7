/*
 * Lets the Android runtime resolve Java classes in one package to managed types. RegisterPackages
 * passes the package prefix and a lookup delegate to TypeManager. That delegate fills a shared
 * mapping table on its first call and passes the table and class name to Lookup. Lookup returns
 * null when nothing matches, or otherwise loads the mapped managed type.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	/// <summary>
	/// Maps the JNI names of classes in the com/braretix/android/gms/vision package to managed type
	/// names, so the runtime can find the binding type for a Java object on demand.
	/// </summary>
	class __TypeRegistrations {
		/// <summary>
		/// Cached table of "javaName:managedName" entries. It stays null until the first lookup
		/// fills it, and later lookups reuse it.
		/// </summary>
		static string[] package_com_braretix_android_gms_vision_mappings;

		public static void RegisterPackages ()
		{
			// The prefix array and the converter array are parallel: the converter at index 0
			// serves the package at index 0.
			TypeManager.RegisterPackages(
					new string[]{"com/braretix/android/gms/vision"},
					new Converter<string, Type>[]{new Converter<string, Type>(lookup_com_braretix_android_gms_vision_package)});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			string h = TypeManager.LookupTypeMapping (mappings, javaType);
			// A class with no entry gives null here instead of a Type.
			if (h == null)
				return null;
			return Type.GetType (h);
		}

		static Type lookup_com_braretix_android_gms_vision_package (string klass)
		{
			// The table is built only on the first call.
			if (package_com_braretix_android_gms_vision_mappings == null) {
				package_com_braretix_android_gms_vision_mappings = new string[]{
					"com/braretix/android/gms/vision/BuildConfig:Braretix.Droid.Gms.Vision.BuildConfig",
					"com/braretix/android/gms/vision/CameraSource:Braretix.Droid.Gms.Vision.CameraSource",
					"com/braretix/android/gms/vision/CameraSource$Builder:Braretix.Droid.Gms.Vision.CameraSource/Builder",
					"com/braretix/android/gms/vision/CameraSource$CameraAutoFocusCallback:Braretix.Droid.Gms.Vision.CameraSource/CameraAutoFocusCallback",
					"com/braretix/android/gms/vision/CameraSource$CameraAutoFocusMoveCallback:Braretix.Droid.Gms.Vision.CameraSource/CameraAutoFocusMoveCallback",
					"com/braretix/android/gms/vision/CameraSource$CameraPreviewCallback:Braretix.Droid.Gms.Vision.CameraSource/CameraPreviewCallback",
					"com/braretix/android/gms/vision/CameraSource$FrameProcessingRunnable:Braretix.Droid.Gms.Vision.CameraSource/FrameProcessingRunnable",
					"com/braretix/android/gms/vision/CameraSource$PictureDoneCallback:Braretix.Droid.Gms.Vision.CameraSource/PictureDoneCallback",
					"com/braretix/android/gms/vision/CameraSource$PictureStartCallback:Braretix.Droid.Gms.Vision.CameraSource/PictureStartCallback",
					"com/braretix/android/gms/vision/CameraSource$SizePair:Braretix.Droid.Gms.Vision.CameraSource/SizePair",
				};
			}
			return Lookup (package_com_braretix_android_gms_vision_mappings, klass);
		}
	}
}
