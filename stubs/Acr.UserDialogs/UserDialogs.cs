// Stand-in for the Acr.UserDialogs package: confirmations and the loading indicator, only the
// members this project calls, written from its callers.
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
    }

    public interface IUserDialogs
    {
        Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null);
        void ShowLoading(string title = null);
        void HideLoading();
    }

    public static class UserDialogs
    {
        /// <summary>The platform's dialogs, set by the platform's Init.</summary>
        public static IUserDialogs Instance { get; set; }
    }
}
