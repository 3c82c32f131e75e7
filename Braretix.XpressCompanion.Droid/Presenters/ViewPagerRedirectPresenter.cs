/*
 * Intercepts requests to show the device list view model and swaps in its view pager variant. The
 * new request copies the parameter values, presentation values and requester. Any other request
 * reaches the base presenter unchanged.
 */
using System.Reflection;
using System.Collections.Generic;
using MvvmCross.Droid.Shared.Presenter;
using MvvmCross.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;

namespace Braretix.XpressCompanion.Droid.Presenters
{
    public class ViewPagerRedirectPresenter : MvxFragmentsPresenter
    {
        public ViewPagerRedirectPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

        protected override void ShowActivity(MvxViewModelRequest request, MvxViewModelRequest fragmentRequest = null)
        {
            // A request that already carries a fragment request is left to the base presenter as
            // is.
            if (fragmentRequest == null && request.ViewModelType == typeof(DeviceListViewModel))
            {
                var vmRequest = new MvxViewModelRequest(
                        typeof(DeviceListViewPagerViewModel),
                        new MvxBundle(request.ParameterValues),
                        new MvxBundle(request.PresentationValues),
                        request.RequestedBy
                    );

                // Show routes the rewritten request from scratch, so the presenter picks again how
                // the pager view model is displayed.
                this.Show(vmRequest);
            }
            else
            {
                base.ShowActivity(request, fragmentRequest);
            }
        }


        protected override void ShowFragment(MvxViewModelRequest request)
        {
            if (request.ViewModelType == typeof(DeviceListViewModel))
            {
                var vmRequest = new MvxViewModelRequest(
                        typeof(DeviceListViewPagerViewModel),
                        new MvxBundle(request.ParameterValues),
                        new MvxBundle(request.PresentationValues),
                        request.RequestedBy
                    );

                // Here the rewritten request goes straight to the base fragment display.
                base.ShowFragment(vmRequest);
            }
            else
            {
                base.ShowFragment(request);
            }
        }
    }
}
