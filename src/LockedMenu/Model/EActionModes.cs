/*
 * Action choices in the locked menu model: shut down, reboot, quit or another action.
 */
using System.Windows;

namespace Bellabex.Modules.LockedMenu.Model
{
    public enum EActionModes
    {
        Shutdwon,
        Reboot,
        Quit,
        Other
    }
}
