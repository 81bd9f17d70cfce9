/*
 * Holds a media path that raises a change notification on every set; the image and video
 * subclasses add nothing and differ only by type.
 */
using Dymbrary.Models;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.CustomBackground.Model
{
    public class GenericBackground : BaseViewModel
    {
        private string _mediaPath;

        #region Public Accessors

        public string MediaPath
        {
            get { return _mediaPath; }
            set
            {
                _mediaPath = value;
                OnPropertyChanged("MediaPath");
            }
        }

        #endregion
    }

    public class ImageBackground : GenericBackground
    {
    }

    public class VideoBackground : GenericBackground
    {
    }
}
