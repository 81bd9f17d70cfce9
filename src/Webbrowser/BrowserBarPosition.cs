/*
 * Lists where a browser bar sits: top or bottom, shown or hidden.
 */
namespace Bellabex.Modules.Webbrowser
{
    public enum BrowserBarPosition
    {
        Top,
        Bottom,
        BottomHidden,
        TopHidden,
    }
}
