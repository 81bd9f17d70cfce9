/*
 * The three playback states: playing, paused and stopped.
 */
namespace Bellabex.Modules
{
    public enum Playback
    {
        Playing,
        Paused,
        Stopped
    }
}
