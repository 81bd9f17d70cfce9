/*
 * View model for one map marker. It holds the marker's contact, number, state and color, and
 * whether the number shows. Each property setter except SelectionCommand's raises a change
 * notification through BaseViewModel. SelectionCommand is a plain auto-property, so a binding only
 * sees a command assigned before it reads the property.
 */
using Dymbrary.ViewModels;
using System.Windows.Input;
using System.Windows.Media;

namespace Bellabex.Modules.Dysplay
{
    public class MarkerViewModel : BaseViewModel
    {
        public MarkerViewModel()
        {
            // Writes the field directly, so construction raises no change notification while the
            // ID label starts visible.
            _isIdVisible = true;
        }

        private EMarkerState _mapMarkerState;

        private int _id;

        private MapContact _mapContact;

        private bool _isIdVisible;

        private Brush _markerColor;

        public ICommand SelectionCommand { get; set; }

        public MapContact Contact
        {
            get
            {
                return _mapContact;
            }
            set
            {
                // There is no equality check, so assigning the same contact again still notifies
                // bound views.
                _mapContact = value;
                OnPropertyChanged("Contact");
            }
        }

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public EMarkerState MapMarkerState
        {
            get
            {
                return _mapMarkerState;
            }
            set
            {
                _mapMarkerState = value;
                OnPropertyChanged("MapMarkerState");
            }
        }

        public bool IsIdVisible
        {
            get
            {
                return _isIdVisible;
            }
            set
            {
                _isIdVisible = value;
                OnPropertyChanged("IsIdVisible");
            }
        }

        public Brush MarkerColor
        {
            get
            {
                return _markerColor;
            }
            set
            {
                _markerColor = value;
                OnPropertyChanged("MarkerColor");
            }
        }
    }
}
