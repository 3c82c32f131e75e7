/*
 * Lets code reach an activity's drawer layout through one shared contract.
 */
using Android.Support.V4.Widget;
using Android.Widget;

namespace Braretix.XpressCompanion.Droid.Activities
{
    public interface INavigationActivity
    {
        DrawerLayout DrawerLayout { get; set; }
    }
}
