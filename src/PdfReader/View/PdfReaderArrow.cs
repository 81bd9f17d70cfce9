/*
 * Declares a lookless control whose appearance comes from a default style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.PdfReader.View
{
  public class PdfReaderArrow : Control
  {
    static PdfReaderArrow ()
    {
      // Override Default Style Key Property
      DefaultStyleKeyProperty.OverrideMetadata (typeof (PdfReaderArrow),
        new FrameworkPropertyMetadata (typeof (PdfReaderArrow)));
    }
  }
}
