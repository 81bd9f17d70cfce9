namespace Bellabex.Modules
{
    /// <summary>
    /// Marker for the parameters the host hands to an updatable module.
    /// </summary>
    public interface IUpdateParameters
    {
    }
}
