// Stand-in for CefSharp's BrowserSettings and CefState: the settings a browser is given.
namespace CefSharp
{
    public enum CefState
    {
        Disabled
    }

    public class BrowserSettings
    {
        public CefState JavascriptOpenWindows { get; set; }
    }
}
