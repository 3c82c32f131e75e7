/*
 * Android host screen model with no state of its own: Init takes an empty nav object, SaveState
 * returns a new empty one, and ReloadState passes that back through Init.
 */
namespace Braretix.XpressCompanion.Core.ViewModels.Droid
{
    public class HostViewModel : BaseViewModel
    {
        public void Init(DroidHostNavObject navObject)
        {
        }

        public override void Start()
        {
            base.Start();
        }

        public void ReloadState(DroidHostNavObject savedState)
        {
            Init(savedState);
        }

        public DroidHostNavObject SaveState()
        {
            return new DroidHostNavObject
            {
            };
        }

        public class DroidHostNavObject
        {
        }
    }
}
