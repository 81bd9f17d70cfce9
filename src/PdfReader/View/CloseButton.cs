/*
 * Declares a lookless control whose template comes from a default style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.PdfReader.View
{
  public class CloseButton : Control
  {

    static CloseButton ()
    {
      // Override Default Style Key Property
      DefaultStyleKeyProperty.OverrideMetadata (typeof (CloseButton),
        new FrameworkPropertyMetadata (typeof (CloseButton)));
    }
  }
}
