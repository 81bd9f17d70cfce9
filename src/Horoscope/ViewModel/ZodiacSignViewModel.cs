/*
 * Bindable holder for one sign's status, raising a SignStatus change notification on every set,
 * even when the value is unchanged.
 */
using System.ComponentModel.Composition;
using Dymbrary.ViewModels;
using Bellabex.Modules.Horoscope.Model;

namespace Bellabex.Modules.Horoscope.ViewModel
{
    public class ZodiacSignViewModel : BaseViewModel
    {
        private ESignStatus _signStatus;
        public ESignStatus SignStatus
        {
            get { return _signStatus; }
            set
            {
                _signStatus = value;
                OnPropertyChanged("SignStatus");
            }
        }
    }
}
