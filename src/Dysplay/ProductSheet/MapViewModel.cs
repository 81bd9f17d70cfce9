    /*
     * Shows map contacts as numbered, coloured markers, tracks the selected marker and the map
     * centre, and toggles a lock overlay. A selection can come from a marker's own command, from
     * OnAddressCommand or from OnSelectionChange by Id, and each path updates different state.
     * Name follows locale changes; the full-screen command publishes through an aggregator given
     * to SetEventAggregator.
     */
    using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Bellabex.Modules.Dysplay.Events;
using Dymbrary.Localization;
using Dymbrary.Models;
using Dymbrary.ViewModels;
using MapControl;
using Prism.Commands;
using Prism.Events;


    namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class MapViewModel : BaseViewModel, IDysplayModule
    {
        /// <summary>
        /// Stays null when the constructor received no contacts.
        /// </summary>
        private MarkerViewModel _selectedMapContactViewModel;
        private ObservableCollection<MarkerViewModel> _markers;
        private bool _isLockVisible;
        private int _defaultZoom;
        private string _name;
        private int _order;
        private Location _location;
        public IEventAggregator EventAggregator;
        public ICommand OnSelectionChange { get; set; }
        public ICommand OnFullScreenMap { get; set; }
        public ICommand HideCommand { get; set; }
        public ICommand OnAddressCommand { get; set; }
        public Dictionary<ELanguage, string> Names { get; set; }
        private string _icon;

        public int Order
        {
            get => _order;
            set
            {
                _order = value;
                OnPropertyChanged("Order");
            }
        }

        public Location Location
        {
            get { return _location; }
            set
            {
                _location = value;
                OnPropertyChanged("Location");
            }
        }

        public MarkerViewModel SelectedMapContactViewModel
        {
            get { return _selectedMapContactViewModel; }
            set
            {
                _selectedMapContactViewModel = value;
                OnPropertyChanged("SelectedMapContactViewModel");
            }
        }

        /// <summary>
        /// The setter raises no PropertyChanged, so bindings only see items added to the collection
        /// created in the constructor.
        /// </summary>
        public ObservableCollection<MarkerViewModel> Markers
        {
            get { return _markers; }
            set { _markers = value; }
        }

        /// <summary>
        /// Starts true; UnlockCommand clears it and LockCommand sets it again.
        /// </summary>
        public bool IsLockVisible
        {
            get { return _isLockVisible; }
            set
            {
                _isLockVisible = value;
                OnPropertyChanged("IsLockVisible");
            }
        }

        public int DefaultZoom
        {
            get { return _defaultZoom; }
            set
            {
                _defaultZoom = value;
                OnPropertyChanged("DefaultZoom");
            }
        }

        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public ICommand UnlockCommand { get; set; }
        public ICommand LockCommand { get; set; }

        /// <summary>
        /// mapContacts may be null or empty: then no markers exist and both the selection and
        /// Location stay null. Names needs an EN_US entry when the current language has none.
        /// </summary>
        public MapViewModel(ICollection<MapContact> mapContacts, int defaultZoom, 
            Brush categoryColor, string icon, 
            Dictionary<ELanguage, string> names, int order) : base()
        {
            Order = order;
            Names = names;

            IsLockVisible = true;
            DefaultZoom = defaultZoom;
            Markers = new ObservableCollection<MarkerViewModel>();

            // Init Commands
            OnFullScreenMap = new DelegateCommand(OnFullScreen);
            OnSelectionChange = new DelegateCommand<int?>(ExecuteMethod);

            // Creation des marqueurs
            ELanguage currentLocale;
            if (mapContacts != null && mapContacts.Any())
            {
                var mapContactsL = mapContacts.ToList();
                var size = mapContactsL.Count;
                // Ids are 1-based in list order: three contacts get Ids 1, 2 and 3, which
                // ExecuteMethod later matches.
                for (var i = 0; i < size; i++)
                {
                    var item = mapContactsL[i];
                    var markerViewmodel = new MarkerViewModel()
                    {
                        Contact = item,
                        Id = i + 1,
                        MarkerColor = categoryColor
                    };
                    // markerViewmodel is declared inside the loop, so each closure captures its
                    // own marker. The command resets every marker to Normal before marking this
                    // one, which leaves exactly one Selected; it does not move Location.
                    markerViewmodel.SelectionCommand = new DelegateCommand(() =>
                    {
                        SelectedMapContactViewModel = markerViewmodel;
                        foreach (var marker in _markers)
                            marker.MapMarkerState = EMarkerState.Normal;

                        markerViewmodel.MapMarkerState = EMarkerState.Selected;
                    });
                    Markers.Add(markerViewmodel);
                }

                // The first contact starts selected and the map starts centred on its location.
                SelectedMapContactViewModel = Markers[0];
                SelectedMapContactViewModel.MapMarkerState = EMarkerState.Selected;
                Location = SelectedMapContactViewModel.Contact.Location;
            }

            Icon = icon;

            ResourceManagerService.LocaleChanged += OnLocaleChanged;

            UnlockCommand = new DelegateCommand(() => { IsLockVisible = false; });
            LockCommand = new DelegateCommand(() => { IsLockVisible = true; });

            OnAddressCommand = new DelegateCommand<MarkerViewModel>(OnAddressSelection);

            // Current language first, then EN_US; with neither key present the constructor throws.
            if (ELanguageExtensions.TryParse(ResourceManagerService.CurrentLocale.Name, out currentLocale))
            {
                Name = Names.ContainsKey(currentLocale) ? Names[currentLocale] : Names[ELanguage.EN_US];
            }
        }

        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        /// <summary>
        /// Clears every marker's state first. A null marker leaves none selected and Location
        /// unchanged; otherwise it marks that marker and recentres the map, but
        /// SelectedMapContactViewModel keeps its old value.
        /// </summary>
        private void OnAddressSelection(MarkerViewModel marker)
        {
            foreach (var element in Markers)
            {
                element.MapMarkerState = EMarkerState.Normal;
            }

            if (marker != null)
            {
                marker.MapMarkerState = EMarkerState.Selected;
                Location = marker.Contact.Location;
            }
        }

        private void OnFullScreen()
        {
            // Publishes an empty payload with Sender and Media null; before SetEventAggregator the
            // null-conditional makes this do nothing.
            EventAggregator?.GetEvent<MapFullScreenEvent>().Publish(new OpenWebBrowserEventArgs() );
        }

        /// <summary>
        /// Falls back from the current language to the first entry the dictionary enumerates, then
        /// to the resource string; an unparsable locale leaves Name as it was.
        /// </summary>
        private void OnLocaleChanged(object s, LocaleChangedEventArgs e)
        {
            ELanguage currentLocale;
            if (ELanguageExtensions.TryParse(e.NewLocale.Name, out currentLocale))
            {
                if (Names.ContainsKey(currentLocale))
                {
                    Name = Names[currentLocale];
                }
                else if (Names.Count() > 0)
                {
                    Name = Names.First().Value;
                }
                else
                {
                    Name = Dysplay.Modules_Map;
                }
            }
        }

        private void MapUnlock()
        {
            IsLockVisible = false;
        }

        /// <summary>
        /// Only SelectedMapContactViewModel changes; marker states and Location stay as they were.
        /// For example, an Id of 2 selects the second contact's marker, while a null or unmatched
        /// Id keeps the current selection.
        /// </summary>
        private void ExecuteMethod(int? selectedItemId)
        {
            foreach (var marker in Markers)
            {
                if (selectedItemId != null && marker.Id == selectedItemId)
                    SelectedMapContactViewModel = marker;
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
    }
}
