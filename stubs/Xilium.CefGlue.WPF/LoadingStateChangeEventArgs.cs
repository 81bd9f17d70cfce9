// Stand-in for Xilium.CefGlue.WPF's LoadingStateChangeEventArgs: the loading state and history state of the browser.
using System;

namespace Xilium.CefGlue.WPF
{
    public class LoadingStateChangeEventArgs : EventArgs
    {
        public LoadingStateChangeEventArgs(bool isLoading, bool canGoBack, bool canGoForward)
        {
            IsLoading = isLoading;
            CanGoBack = canGoBack;
            CanGoForward = canGoForward;
        }

        public bool IsLoading { get; }

        public bool CanGoBack { get; }

        public bool CanGoForward { get; }
    }
}
