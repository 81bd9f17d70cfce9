namespace Bellabex.Modules.Dysplay
{
    /// <summary>
    /// Enumeration of correspondance between "selected" and "not selected" 
    /// state and their picture 
    /// </summary>
    public enum EMarkerState
    {
        /// <summary>
        /// First member, so a marker's default state is Normal.
        /// </summary>
        Normal,
        Selected
    }
}
