/*
 * Gives the plugin compile-time ids for the two flashlight icons, the scanner layout and its three
 * views, and two camera-permission strings. Being constants, they are copied into the code that
 * uses them, so a change to the app's ids needs these edited and that code rebuilt.
 */
namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid
{
    /// <summary>
    /// The resources of the app that this plugin uses, with the app's values.
    /// </summary>
    public partial class Resource
    {
        public class Drawable
        {
            public const int ic_flashlight = 2130837631;
            public const int ic_flashlight_off = 2130837632;
        }

        public class Id
        {
            public const int barcode_picker_preview = 2131361915;
            public const int barcode_picker_coordinator = 2131361916;
            public const int fab = 2131361917;
        }

        public class Layout
        {
            public const int barcode_picker_layout = 2130903067;
        }

        public class String
        {
            public const int permission_camera_rationale_request = 2131099781;
            public const int permission_camera_no_permission = 2131099782;
        }
    }
}
