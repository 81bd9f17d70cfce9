/*
 * Declares a lookless control whose look comes from a default style keyed by its type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.PdfReader.View
{
  public class Arrow : Control
  {
    static Arrow ()
    {
      // Override Default Style Key Property
      DefaultStyleKeyProperty.OverrideMetadata (typeof(Arrow),
        new FrameworkPropertyMetadata (typeof(Arrow)));
    }
  }
}
