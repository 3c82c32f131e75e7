/*
 * Imports a device list once read or write storage access is available. Each resume checks the
 * storage permissions and either prompts for them, directly or behind a rationale snackbar, or
 * starts the import command. The permission callback starts the import on a grant, or shows a
 * dialog whose OK button cancels the import. A flag shared by both paths keeps the import from
 * starting twice.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Braretix.XpressCompanion.Core.ViewModels;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Content.PM;
using Android;
using Android.Content;
using Android.Runtime;
using Permission = Android.Content.PM.Permission;

namespace Braretix.XpressCompanion.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme.NoActionBar")]
    public class ImportListActivity : MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatActivity<ImportListViewModel>
    {
        /// <summary>
        /// Request code that tells this activity's storage prompt apart in
        /// OnRequestPermissionsResult; other codes go to the base class.
        /// </summary>
        private const int RequestImportStoragePermissionId = 10;

        /// <summary>
        /// Set once the import has been started, so later resumes do not start it again.
        /// </summary>
        private bool m_ImportStarted;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.import_list_view);
        }

        /// <summary>
        /// Runs after every resume, so returning from the permission prompt or settings checks
        /// again; the import itself is started only once.
        /// </summary>
        protected override void OnPostResume()
        {
            base.OnPostResume();

            Permission readExternalStoragePermission = ContextCompat.CheckSelfPermission(global::Android.App.Application.Context, Manifest.Permission.ReadExternalStorage);
            Permission writeExternalStoragePermission = ContextCompat.CheckSelfPermission(global::Android.App.Application.Context, Manifest.Permission.WriteExternalStorage);
            // The prompt path runs only when neither permission is granted; if either one is
            // granted, the code goes on to the import branch.
            if (readExternalStoragePermission != Permission.Granted && writeExternalStoragePermission != Permission.Granted)
            {
                string[] permissions = { Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage };
                // With no rationale due for either permission, the system prompt is requested at
                // once; otherwise an indefinite snackbar explains the need first and requests it
                // only when OK is tapped.
                if (!ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.ReadExternalStorage) && !ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.WriteExternalStorage))
                {
                    ActivityCompat.RequestPermissions(this, permissions, RequestImportStoragePermissionId);
                }
                else
                {
                    Snackbar.Make(FindViewById(Resource.Id.empty_list_container), Resource.String.permission_storage_import_rationale_request, Snackbar.LengthIndefinite)
                            .SetAction(Android.Resource.String.Ok, v =>
                            {
                                ActivityCompat.RequestPermissions(this, permissions, RequestImportStoragePermissionId);
                            }).Show();
                }
            }
            else if (!m_ImportStarted)
            {
                m_ImportStarted = true;
                ViewModel.ImportDeviceListCommand.Execute(null);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == RequestImportStoragePermissionId)
            {
                // Only the first result, read storage, is checked. An empty array, as when a
                // request is interrupted, counts as a denial.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    // Setting the flag here stops the next OnPostResume from running the import a
                    // second time once the permission is granted.
                    m_ImportStarted = true;
                    ViewModel.ImportDeviceListCommand.Execute(null);
                }
                else
                {
                    new Android.Support.V7.App.AlertDialog.Builder(this).SetTitle(GetString(Resource.String.permission_storage_import_no_permission_title))
                                                 .SetMessage(Resource.String.permission_storage_import_no_permission_message)
                                                 .SetPositiveButton(Android.Resource.String.Ok, (object s, DialogClickEventArgs e) =>
                                                 {
                                                     Toast.MakeText(this, Resource.String.import_cancelled_toast, ToastLength.Long).Show();
                                                     // Cancellation runs only after the user confirms the
                                                     // no-permission dialog.
                                                     ViewModel.CancelImportDeviceListCommand.Execute(null);
                                                 })
                                                 .Show();
                }
            }
            else
            {
                // Results for other request codes go to the base class.
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }
    }
}
