/*
 * An empty internal class with only a parameterless constructor and no state.
 */
using Android.App;
using Braretix.XpressCompanion.Core.ViewModels;

namespace Braretix.XpressCompanion.Droid.Fragments.Dialogs.Edition
{
	class DroidHostViewModel
	{
		public DroidHostViewModel()
		{
			
		}
	}
}
