/*
 * Declares a lookless control whose look comes from a default style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.LockedMenu.View
{
  public class CloseBtnControl : Control
  {
    static CloseBtnControl ()
    {
      // Override Default Style Key Property
      DefaultStyleKeyProperty.OverrideMetadata (typeof(CloseBtnControl),
        new FrameworkPropertyMetadata (typeof(CloseBtnControl)));
    }
  }
}
