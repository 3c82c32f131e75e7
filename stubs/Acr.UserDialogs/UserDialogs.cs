// Stand-in for the Acr.UserDialogs package: confirmations as an AlertDialog on the top activity
// and the loading indicator, printed; only the members this project calls, written from its
// callers.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;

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
        /// <summary>The platform's dialogs, set by Init.</summary>
        public static IUserDialogs Instance { get; set; }

        public static void Init(Func<Activity> topActivityFactory)
        {
            Instance = new UserDialogsImpl(topActivityFactory);
        }
    }

    internal class UserDialogsImpl : IUserDialogs
    {
        private readonly Func<Activity> m_TopActivity;

        public UserDialogsImpl(Func<Activity> topActivity)
        {
            m_TopActivity = topActivity;
        }

        /// <summary>Answers true when the user presses OK, false on Cancel.</summary>
        public Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            var answer = new TaskCompletionSource<bool>();
            var activity = m_TopActivity();
            activity.RunOnUiThread(() => new AlertDialog.Builder(activity)
                .SetTitle(config.Title)
                .SetMessage(config.Message)
                .SetPositiveButton(config.OkText, (s, e) => answer.TrySetResult(true))
                .SetNegativeButton(config.CancelText, (s, e) => answer.TrySetResult(false))
                .Show());
            return answer.Task;
        }

        public void ShowLoading(string title = null) => Console.WriteLine("loading: " + title);

        public void HideLoading() => Console.WriteLine("loading: done");
    }
}
