using System.Windows.Controls;

namespace Dymbrary.Utils
{
    /// <summary>
    /// A MediaElement driven from code: it opens its Source without playing it, and plays and pauses
    /// only through Play and Pause (the gallery plays the video under the selected item).
    /// </summary>
    public class MediaPlayer : MediaElement
    {
        public MediaPlayer()
        {
            LoadedBehavior = MediaState.Manual;
        }
    }
}
