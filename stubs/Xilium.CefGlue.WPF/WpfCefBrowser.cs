// Stand-in for Xilium.CefGlue.WPF's WpfCefBrowser: keeps the address, the history and the zoom level and raises the
// browser's events; it renders nothing, so a page has no title or icon and no editable node of it takes focus.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

namespace Xilium.CefGlue.WPF
{
    public class WpfCefBrowser : Control, INotifyPropertyChanged, IDisposable
    {
        private readonly List<string> _history = new List<string>();
        private int _index = -1;
        private double _zoomLevel = 1;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<LoadingStateChangeEventArgs> LoadingStateChange;

        public event EventHandler<bool> FocusedNodeChanged;

        public string StartUrl { get; set; }

        public string currentUrl
        {
            get { return _index < 0 ? null : _history[_index]; }
        }

        public string HtmlTitle { get; }

        public string FavIconUrl { get; }

        public double ZoomLevel
        {
            get { return _zoomLevel; }
            set
            {
                if (value == _zoomLevel)
                    return;
                _zoomLevel = value;
                OnPropertyChanged("ZoomLevel");
            }
        }

        public void NavigateTo(string url)
        {
            _history.RemoveRange(_index + 1, _history.Count - _index - 1);
            _history.Add(url);
            _index++;
            Load();
        }

        public bool CanGoBack()
        {
            return _index > 0;
        }

        public void GoBack()
        {
            if (!CanGoBack())
                return;
            _index--;
            Load();
        }

        public bool CanGoForward()
        {
            return _index < _history.Count - 1;
        }

        public void GoForward()
        {
            if (!CanGoForward())
                return;
            _index++;
            Load();
        }

        public void Refresh()
        {
            if (_index >= 0)
                Load();
        }

        public void Dispose()
        {
            _history.Clear();
            _index = -1;
        }

        private void Load()
        {
            OnPropertyChanged("currentUrl");
            FocusedNodeChanged?.Invoke(this, false);
            // Both loading states are raised one after the other before the call returns, whereas
            // the real browser reports them as the page starts and finishes loading.
            LoadingStateChange?.Invoke(this, new LoadingStateChangeEventArgs(true, CanGoBack(), CanGoForward()));
            LoadingStateChange?.Invoke(this, new LoadingStateChangeEventArgs(false, CanGoBack(), CanGoForward()));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
