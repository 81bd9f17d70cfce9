using Bellabex.Modules.Dysplay.ProductSheet;
using Prism.Commands;

namespace Bellabex.Modules.Dysplay.Scroll
{
    /// <summary>
    /// Built when the page is displayed. It holds no state of its own.
    /// </summary>
    class ScrollListViewModel
    {
        /////////////////////////////////////////////////////////////   CONSTRUCTOR   ///////////////////////////////////////////////////////////////

        /// <summary>
        /// Constructor - Call it when the page is displaying
        /// </summary>
        public ScrollListViewModel(int offSet)
        {
        }
    }
}
