/*
 * Declares a lookless control whose template is taken from a default style keyed by its type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.LockedMenu.View
{
  public class MenuControl : Control
  {
    static MenuControl ()
    {
      // Override Default Style Key Property
      DefaultStyleKeyProperty.OverrideMetadata (typeof (MenuControl),
        new FrameworkPropertyMetadata (typeof (MenuControl)));

    }
  }
}
