/*
 * Builds a view model for a navigation request by resolving the registered MvvmCross loader and
 * passing no saved state.
 */
using System.Runtime.CompilerServices;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace Braretix.XpressCompanion.Droid.Extensions
{
    public static class MvxExtensions
    {
        public static IMvxViewModel LoadViewModel(this MvxViewModelRequest request) =>
            Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
    }
}
