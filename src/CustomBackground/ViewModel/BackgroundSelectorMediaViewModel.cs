/*
 * Holds the path of a background and raises a "BackgroundPath" change notification on every
 * assignment.
 */
using Dymbrary.Models;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.CustomBackground.ViewModel
{
    public class BackgroundSelectorMediaViewModel : BaseViewModel
    {
        private string _backgroundPath;

        public string BackgroundPath
        {
            get { return _backgroundPath; }
            set
            {
                _backgroundPath = value;
                OnPropertyChanged("BackgroundPath");
            }
        }
    }
}
