/*
 * Settings for a lock menu: its screen type, a password, and whether reboot, shutdown and quit are
 * allowed.
 */
using Bellabex.Modules.LockedMenu.Model;

namespace Bellabex.Modules.LockedMenu.UpdateModel
{
    public class LockMenuUpdateResponse
    {
        public ELockScreenType Mode { get; set; }
        public string Password { get; set; }
        public bool CanReboot { get; set; }
        public bool CanShutdown { get; set; }
        public bool CanQuit { get; set; }

    }
}
