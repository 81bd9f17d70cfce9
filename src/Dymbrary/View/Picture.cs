using System.Windows.Controls;

namespace Dymbrary.View
{
    /// <summary>
    /// A lookless picture control. Each instance looks up the theme style of its own type, so a derived
    /// picture gets its own style without declaring a style key.
    /// </summary>
    public class Picture : Control
    {
        public Picture()
        {
            DefaultStyleKey = GetType();
        }
    }
}
