/*
 * State of a map view: a center, a zoom level and a collection of product pins. Center and zoom
 * raise change notifications on each assignment. Reset and Initialize set the same starting center
 * and zoom. MapContactViewModel and ThumbnailViewModel hold contact and pin data in
 * auto-properties that raise no notifications of their own.
 */
using System.Collections.ObjectModel;
using Dymbrary.Models;
using Dymbrary.ViewModels;
using MapControl;

namespace Bellabex.Modules.BingMap
{
    public class BingMapViewModel : BaseViewModel
    {
        #region Private Members

        /// <summary>
        /// A read-only field, so ProductPins always returns this one instance; pins change by
        /// editing its contents, not by replacing it.
        /// </summary>
        private readonly ObservableCollection<ThumbnailViewModel> _mProductPins = new ObservableCollection<ThumbnailViewModel>();
        private Location _center;

        private double _zoomLevel;
        #endregion

        #region Public Accessors

        public ObservableCollection<ThumbnailViewModel> ProductPins
        {
            get { return _mProductPins; }
        }

        public static readonly double STARTING_ZOOM = 10;
        public static readonly Location STARTING_LOCATION = new Location(45.290814, 5.288467);

        public Location Center
        {
            get { return _center; }
            set
            {
                _center = value;
                // Raised on every assignment, even when the value is unchanged.
                OnPropertyChanged("Center");
            }
        }


        public double ZoomLevel
        {
            get { return _zoomLevel; }
            set
            {
                _zoomLevel = value;
                OnPropertyChanged("ZoomLevel");
            }
        }
        #endregion

        public void Reset()
        {
            // A fresh Location, so Center never holds the shared static instance.
            Center = new Location(STARTING_LOCATION.Latitude, STARTING_LOCATION.Longitude);
            ZoomLevel = STARTING_ZOOM;
        }

        public void Initialize()
        {
            Center = new Location(STARTING_LOCATION.Latitude, STARTING_LOCATION.Longitude);
            ZoomLevel = STARTING_ZOOM;
        }
    }

    #region  View models

    public class MapContactViewModel
    {
        #region Getters / Setters

        public int Id { get; set; }

        public string Name { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string Phone { get; set; }
        public string Website { get; set; }

        public string Email { get; set; }

        #endregion

        #region Helpers

        public Location Location
        {
            get
            {
                // Both coordinates are needed: if either is missing the result is null, otherwise
                // a new Location is built on every get.
                if (!Latitude.HasValue || !Longitude.HasValue)
                {
                    return null;
                }
                return new Location(Latitude.Value, Longitude.Value);
            }
        }

        #endregion
    }

    public class ThumbnailViewModel : BaseViewModel
    {
        #region Getters / Setters

        /// <summary>
        /// Gets or sets the product id.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the product name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the product description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// An auto-property, so setting it raises no PropertyChanged, unlike Center.
        /// </summary>
        public Location Location { get; set; }

        #endregion
    }

    #endregion
}
