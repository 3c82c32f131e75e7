/*
 * Declares a view model that adds nothing to BaseViewModel.
 */
namespace Braretix.XpressCompanion.Core.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        #region Constructors

        public AboutViewModel()
        {
        }

        #endregion
    }
}
