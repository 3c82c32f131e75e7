using MvvmCross.Core.ViewModels;

namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Base view model for all view model of the app.
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel
    {
        /// <summary>
        /// Shown from any screen through this shared base class.
        /// </summary>
        public void ShowMenu()
        {
            this.ShowViewModel<MenuViewModel>();
        }
    }
}
