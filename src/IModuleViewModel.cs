namespace Bellabex.Modules
{
    /// <summary>
    /// Marker for the view models of the modules the host shows.
    /// </summary>
    public interface IModuleViewModel
    {
    }
}
