/*
 * Templated control around a MapControl Map with a lock overlay whose state is
 * ViewModel.IsLockVisible. While the map is unlocked, manipulations on the gContent grid are
 * claimed, and their deltas and inertia are marked handled. While it is locked they pass through,
 * and a tap on imgLock unlocks it. The map locks again when the mouse leaves the control, or when
 * inertia starts for a gesture that was not claimed. IsManipulated is the flag these handlers
 * share for the gesture in progress, and the markers and selected contact are cleared on unload.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Dymbrary.Extensions;
using MapControl;
using System.Runtime.Caching;

using Caching;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class MapView : Control
    {
        private Location _previousFrameCenter;
        private double _previousZoomLevel;
        private bool _isLockable;

        public bool IsManipulated;

        public MapViewModel ViewModel
        {
            get { return DataContext as MapViewModel; }
            set { DataContext = value; }
        }


        static MapView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MapView), new FrameworkPropertyMetadata(typeof(MapView)));
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this folder is already set when
        /// the tile cache is created.
        /// </summary>
        public readonly String _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public MapView()
        {
            // TileImageLoader.Cache is static, so each new MapView replaces the tile cache used by
            // all maps with an ImageFileCache built from the name DysplayCaching and the
            // application data folder.
            TileImageLoader.Cache = new ImageFileCache("DysplayCaching", _appDataFolder);

            // Clears only when a MapViewModel data context is already set at construction.
            if (ViewModel != null)
            {
                ViewModel.Markers.Clear();
                ViewModel.SelectedMapContactViewModel = null;
            }

            Dymbrary.Localization.ResourceManagerService.RegisterManager("Dysplay", Dysplay.ResourceManager, true);
        }

        public event EventHandler<ManipulationStartingEventArgs> manipulationStarting;
        public event EventHandler<ManipulationStartedEventArgs> manipulationStarted;
        public event EventHandler<ManipulationDeltaEventArgs> manipulationDelta;
        public event EventHandler<ManipulationCompletedEventArgs> manipulationCompleted;
        public event EventHandler<ManipulationInertiaStartingEventArgs> manipulationInertiaStarting;

        public Grid gContent;
        public Map map;
        public Rectangle imgLock;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Unloaded += OnUnloaded;

            gContent = Template.FindName("gContent", this) as Grid;
            if (gContent != null)
            {
                gContent.ManipulationDelta += GContent_OnManipulationDelta;
                gContent.ManipulationInertiaStarting += GContent_OnManipulationInertiaStarting;
                gContent.ManipulationStarting += GContent_OnManipulationStarting;
                gContent.ManipulationCompleted += GContent_OnManipulationCompleted;
            }

            map = Template.FindName("map", this) as Map;
            if (map != null)
            {
                // ViewModel is used here without a null check, so a MapViewModel must be the data
                // context by the time the template is applied.
                map.TargetZoomLevel = ViewModel.DefaultZoom;
                map.ManipulationStarting += Map_OnManipulationStarting;
                map.TouchUp += Map_OnTouchUp;
            }

            imgLock = Template.FindName("imgLock", this) as Rectangle;
            if (imgLock != null)
            {
                imgLock.ManipulationCompleted += ImgLock_OnManipulationCompleted;
            }

            MouseLeave += MapView_OnMouseLeave;
        }

        private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (ViewModel != null)
            {
                ViewModel.Markers.Clear();
                ViewModel.SelectedMapContactViewModel = null;
            }
        }
        public void Lock()
        {
            if (ViewModel != null)
            {
                ViewModel.IsLockVisible = true;
            }
        }
        public void Unlock()
        {
            if (ViewModel != null)
            {
                ViewModel.IsLockVisible = false;
            }
        }

        /// <summary>
        /// A manipulation starting on the map marks the gesture as claimed, so the gContent
        /// handlers handle its delta and inertia.
        /// </summary>
        private void Map_OnManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            IsManipulated = true;
        }

        private void Map_OnTouchUp(object sender, TouchEventArgs e)
        {
        }

        private void ImgLock_OnTouchDown(object sender, TouchEventArgs e)
        {
            Unlock();
        }

        /// <summary>
        /// A claimed gesture, or one on a focused control, has its inertia handled; any other
        /// gesture that reaches inertia locks the map.
        /// </summary>
        private void GContent_OnManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            if (IsFocused || IsManipulated)
                e.Handled = true;
            else Lock();
        }

        private void GContent_OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            if (IsFocused || IsManipulated)
                e.Handled = true;
        }

        /// <summary>
        /// Reset at the end of every gesture, so the next gesture starts unclaimed.
        /// </summary>
        private void GContent_OnManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            IsManipulated = false;
        }

        /// <summary>
        /// While unlocked, the gesture is claimed and the starting event is marked handled so it
        /// does not bubble; while locked, it is left unhandled for ancestors.
        /// </summary>
        private void GContent_OnManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            if (!ViewModel.IsLockVisible)
            {
                IsManipulated = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// A tap unlocks the map and claims the gesture; a drag over the lock leaves it locked.
        /// </summary>
        private void ImgLock_OnManipulationCompleted(Object sender, ManipulationCompletedEventArgs e)
        {
            if (e.TotalManipulation.IsTap())
            {
                Unlock();
                IsManipulated = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moving the mouse out of the control locks the map.
        /// </summary>
        private void MapView_OnMouseLeave(object sender, MouseEventArgs e)
        {
            Lock();
        }
    }
}
