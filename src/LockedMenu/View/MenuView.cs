/*
 * Declares a lookless control that gets its template from a default style keyed by its type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.LockedMenu.View
{
  public class MenuView : Control
  {
    static MenuView ()
    {
      // Override Default Style Key Property
      DefaultStyleKeyProperty.OverrideMetadata (typeof (MenuView),
        new FrameworkPropertyMetadata (typeof (MenuView)));

    }
  }
}
