/*
 * Runs the device list import and reports its outcome. The command shows a loading dialog and
 * starts the import on a worker thread, unless an import is still pending. The result or exception
 * is moved into a TaskCompletionSource, which is then awaited. A toast follows for success,
 * success with ignored records, a missing hostname, a permission denial or any other failure.
 * Afterwards the loading dialog is hidden and the screen is replaced by the device list, which
 * also happens on cancel.
 */
using System;
using Acr.UserDialogs;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;
using Braretix.XpressCompanion.Core.Model;
using System.Windows.Input;
using Braretix.XpressCompanion.Core.Services.Import;
using System.Threading.Tasks;
using Braretix.XpressCompanion.Core.Services.Import.Exceptions;
using Braretix.XpressCompanion.Plugins.Shared.Logging;
using Braretix.XpressCompanion.Plugins.Shared.Resources;

namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Import list view model: after a successful connection to gmail, import th device list
    /// </summary>
    public class ImportListViewModel : BaseViewModel
    {
        /// <summary>
        /// Keys looked up through IResourceLoader for the loading text and the outcome toasts.
        /// </summary>
        private const string ImportLoadingMessageKey = "import_loading";
        private const string ImportSuccessToastKey = "import_success_toast";
        private const string ImportSuccessWithIgnoreToastKey = "import_success_ignored_toast";
        private const string ImportErrorHostnameMissingToastKey = "import_error_hostname_missing_toast";
        private const string ImportErrorInvalidToastKey = "import_error_invalid_toast";

        /// <summary>
        /// Holds the running import, so a second tap while it is pending neither starts another
        /// nor reports the outcome a second time.
        /// </summary>
        private TaskCompletionSource<ImportResult> m_ImportTcs;
        /// <summary>
        /// ImportDeviceList MvxCommand
        /// </summary>
        public ICommand ImportDeviceListCommand
        {
            get
            {
                return
                    new MvxCommand(async () =>
                        {
                            Mvx.Resolve<IUserDialogs>().ShowLoading(Mvx.Resolve<IResourceLoader>().GetString(ImportLoadingMessageKey));
                            // A new import starts when none exists yet or the previous task has
                            // ended. While one is pending the handler returns.
                            if (this.m_ImportTcs == null || this.m_ImportTcs.Task.IsCanceled || this.m_ImportTcs.Task.IsCompleted || this.m_ImportTcs.Task.IsFaulted)
                            {
                                this.m_ImportTcs = new TaskCompletionSource<ImportResult>();

                                // This await covers the whole import, including the SetResult or
                                // SetException below, so the task has finished before the try
                                // block further down runs.
                                await Task.Run(async () =>
                                {
                                    try
                                    {
                                        var importResult = await ProjectManager.Instance.ImportDeviceListAsync();
                                        // Storing the outcome in the completion source lets the
                                        // later await either return the ImportResult or rethrow
                                        // the stored exception.
                                        this.m_ImportTcs.SetResult(importResult);
                                    }
                                    catch (HostnameNotFoundException ex)
                                    {
                                        // Exceptions are stored on the task rather than thrown out
                                        // of Task.Run. Which toast to show is decided where the
                                        // task is awaited.
                                        this.m_ImportTcs.SetException(ex);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        this.m_ImportTcs.SetException(ex);
                                    }
                                });
                            }
                            else
                            {
                                // The pending import reports its outcome and closes this screen.
                                return;
                            }
                            try
                            {
                                // The await rethrows a stored exception, which sends control to
                                // the matching catch block below.
                                await this.m_ImportTcs.Task;
                                if (this.m_ImportTcs.Task.IsCompleted)
                                {
                                    // With 0 records ignored, the toast shows only the imported
                                    // count, for example 12. With 3 ignored, the second format
                                    // gets both numbers, 12 and 3.
                                    if (this.m_ImportTcs.Task.Result.RecordIgnoredCount <= 0)
                                    {
                                        Mvx.Resolve<ILogger>().Toast(this, string.Empty, string.Format(Mvx.Resolve<IResourceLoader>().GetString(ImportSuccessToastKey), this.m_ImportTcs.Task.Result.RecordImportedCount));
                                    }
                                    else
                                    {
                                        Mvx.Resolve<ILogger>().Toast(this, string.Empty, string.Format(Mvx.Resolve<IResourceLoader>().GetString(ImportSuccessWithIgnoreToastKey), this.m_ImportTcs.Task.Result.RecordImportedCount, this.m_ImportTcs.Task.Result.RecordIgnoredCount));
                                    }
                                }
                            }
                            catch (HostnameNotFoundException)
                            {
                                Mvx.Resolve<ILogger>().Toast(this, string.Empty, Mvx.Resolve<IResourceLoader>().GetString(ImportErrorHostnameMissingToastKey));
                            }
                            catch (System.Exception ex)
                            {
                                // The exception is matched by its runtime type name against the
                                // Java security exception, because this code has no type reference
                                // to catch it with. A match means the mail permission was denied.
                                if (ex.GetType().FullName == "Java.Lang.SecurityException")
                                {
                                    Mvx.Resolve<ILogger>().Toast(this, string.Empty, Mvx.Resolve<IResourceLoader>().GetString("import_error_gmail_permission_denied_toast"));
                                }
                                else
                                {
                                    Mvx.Resolve<ILogger>().Toast(this, string.Empty, Mvx.Resolve<IResourceLoader>().GetString(ImportErrorInvalidToastKey));
                                }
                            }
                            finally
                            {
                                // Runs on success and on every failure, so the loading dialog is
                                // always hidden and the screen always closes.
                                Mvx.Resolve<IUserDialogs>().HideLoading();
                                this.CloseViewModel();
                            }
                        });
            }
        }

        /// <summary>
        /// Cancel skips the import and leaves by the same route as a finished import.
        /// </summary>
        public ICommand CancelImportDeviceListCommand
        {
            get
            {
                return
                    new MvxCommand(() =>
                        {
                            CloseViewModel();
                        });
            }
        }

        /// <summary>
        /// Closes this screen first and then opens the device list, so the import screen is not
        /// left under it.
        /// </summary>
        void CloseViewModel()
        {
            //Close Current View Model
            Close(this);
            //Show Device List View Model
            this.ShowViewModel<DeviceListViewModel>();
        }

        #region Init

        /// <summary>
        /// No navigation parameters are used. The empty nav object exists only for MvvmCross's
        /// Init/SaveState/ReloadState pattern.
        /// </summary>
        public void Init(ImportListNavObject navObject)
        {
        }

        #endregion

        #region NavigationObject

        public class ImportListNavObject
        {
        }
        #endregion

        #region MvxViewModelOverride

        /// <summary>
        /// Start
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        public void ReloadState(ImportListNavObject savedState)
        {
            Init(savedState);
        }

        /// <summary>
        /// The saved state carries nothing, so a restore simply shows the import screen again.
        /// </summary>
        public ImportListNavObject SaveState()
        {
            var navObj = new ImportListNavObject();

            return navObj;
        }
        #endregion
    }
}
