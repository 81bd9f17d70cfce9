namespace Bellabex.Modules.GenericAdmin
{
    /// <summary>
    /// Base of the managers that apply the admin server's updates to the local data (AdsManager).
    /// </summary>
    public abstract class GenericUpdateManager
    {
    }
}
