namespace Bellabex.Modules.LockedMenu.Model
{
    public enum ELockScreenType
    {
        /// <summary>
        /// Restricted is value 0 and therefore the default lock screen type.
        /// </summary>
        Restricted,
        NoSecurity,
        Security,
        /// <summary>
        /// No lock screen: ScreenMenuViewModel creates no menu.
        /// </summary>
        None
    }
}
