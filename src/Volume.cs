/*
 * Sound on or off, as a two-state value.
 */
namespace Bellabex.Modules
{
    public enum Volume
    {
        On,
        Off
    }
}
