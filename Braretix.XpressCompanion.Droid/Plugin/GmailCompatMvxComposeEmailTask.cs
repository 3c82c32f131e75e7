/*
 * Builds a send-multiple email intent and opens it through a chooser. The single-address overload
 * wraps to and cc into one-element arrays and forwards with no attachments. The full overload sets
 * recipients, subject and body, picking the MIME type by isHtml. On the main thread it copies each
 * attachment into a file in the app's external cache folder. It then attaches their URIs: content
 * URIs from the file provider on Android N and newer, plain file URIs before that.
 */
using System;
using System.IO;
using Android.App;
using Android.OS;
using Android.Net;
using Android.Content;
using Android.Text;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Plugins.Email;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Support.V4.Content;

namespace Braretix.XpressCompanion.Droid.Plugin
{
    public class GmailCompatMvxComposeEmailTask : MvxAndroidTask, IMvxComposeEmailTaskEx
    {
        #region IMvxComposeEmailTaskEx implementation

        public const int EMAIL_INTENT_REQUEST_CODE = 1000;
        /// <summary>
        /// Must equal the authority the file provider is declared with, or GetUriForFile throws.
        /// </summary>
        public const string FILE_PROVIDER_AUTHORITY = "com.braretix.xpresscompanion.droid.fileprovider";

        public void ComposeEmail(string to, string cc = null, string subject = null, string body = null, bool isHtml = false, string dialogTitle = null)
        {
            IEnumerable<string> toEnumerable = to == null ? null : new [] { to };
            IEnumerable<string> ccEnumerable = cc == null ? null : new [] { cc };

            this.ComposeEmail(toEnumerable, ccEnumerable, subject, body, isHtml, null, dialogTitle);
        }

        public void ComposeEmail(IEnumerable<string> to, IEnumerable<string> cc = null, string subject = null, string body = null, bool isHtml = false, IEnumerable<EmailAttachment> attachments = null, string dialogTitle = null)
        {
            // Send-multiple is used even without attachments, so the same intent can carry a
            // stream list when files are added.
            Intent emailIntent = new Intent(Intent.ActionSendMultiple);

            if (to != null)
            {
                emailIntent.PutExtra(Intent.ExtraEmail, to.ToArray());
            }

            if (cc != null)
            {
                emailIntent.PutExtra(Intent.ExtraCc, cc.ToArray());
            }

            // A null subject or body becomes an empty string, so the subject and text extras are
            // always set.
            emailIntent.PutExtra(Intent.ExtraSubject, subject ?? string.Empty);

            body = body ?? string.Empty;
            if (isHtml)
            {
                emailIntent.SetType("text/html");
                // The HTML body is parsed into styled text before it goes on the intent, so tags
                // are not sent as raw text.
                emailIntent.PutExtra(Intent.ExtraText, Html.FromHtml(body));
            }
            else
            {
                emailIntent.SetType("text/plain");
                emailIntent.PutExtra(Intent.ExtraText, body);
            }

            if (attachments != null)
            {
                var uris = new List<IParcelable>();
                var attachmentsWritten = new ManualResetEventSlim();

                // Attachment files are written in this callback, and uris is read after it; when the
                // dispatcher runs it later rather than at once, this thread waits until it is done.
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
                    {
                        try
                        {
                            foreach (var attachment in attachments)
                            {
                                using (var ms = new MemoryStream())
                                {
                                    // Each file is named after its attachment and placed in the
                                    // external cache folder.
                                    var file = new Java.IO.File(Application.Context.ExternalCacheDir, attachment.FileName);
                                    file.CreateNewFile();
                                    using (var os = new Java.IO.FileOutputStream(file))
                                    {
                                        // The whole attachment stream is buffered in memory, then
                                        // written to the file in one call.
                                        attachment.Content.CopyTo(ms);
                                        os.Write(ms.ToArray());
                                    }
                                    // Readable by all users, so the receiving app can open it
                                    // through a plain file URI on older releases.
                                    file.SetReadable(true, false);

                                    //http://developer.android.com/reference/android/support/v4/content/FileProvider.html
                                    if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                                    {
                                        // From Android N, file URIs may not be passed to other
                                        // apps, so a content URI from the file provider is used
                                        // instead.
                                        uris.Add(FileProvider.GetUriForFile(Application.Context, FILE_PROVIDER_AUTHORITY, file));
                                    }
                                    else
                                    {
                                        uris.Add(Android.Net.Uri.FromFile(file));
                                    }
                                }
                            }
                        }
                        finally
                        {
                            attachmentsWritten.Set();
                        }
                    });
                // The finally block always sets the event, so an attachment that fails to write
                // cannot leave this call waiting forever.
                attachmentsWritten.Wait();

                // If no attachments were given, no stream extra is added and no permission flag is
                // set.
                if (uris.Any())
                {
                    emailIntent.PutParcelableArrayListExtra(Intent.ExtraStream, uris);

                    if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                    {
                        // Lets whichever app the user picks read the content URIs.
                        emailIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    }
                }
            }

            StartActivityForResult(EMAIL_INTENT_REQUEST_CODE, Intent.CreateChooser(emailIntent, dialogTitle ?? string.Empty));
        }

        public bool CanSendAttachments
        {
            get
            {
                // Always reported as supported, whatever the device has installed.
                return true;
            }
        }

        public bool CanSendEmail
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
