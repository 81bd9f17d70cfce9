/*
 * Code-behind for a book-style page viewer whose view model sits in DataContext. Touch and mouse
 * presses on the previous and next controls both go to shared helpers, which check myBook's
 * current sheet index before asking it to animate a page turn.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Bellabex.Modules.PdfReader.ViewModel;

namespace Bellabex.Modules.PdfReader.View
{
  /// <summary>
  ///   Interaction logic for BookReader.xaml
  /// </summary>
  [Export]
  public partial class BookReader : UserControl
  {
    public BookReader ()
    {
      InitializeComponent ();
    }

    public BookReaderViewModel ViewModel
    {
      // Yields null when DataContext is unset or holds another type, so callers must check before
      // use.
      get => DataContext as BookReaderViewModel;
      set => DataContext = value;
    }


    private void NextPdf_TouchDown (object sender, TouchEventArgs e)
    {
      AnimateNext ();
    }

    void AnimateNext ()
    {
      // Turns forward only while the current sheet index is below the item count. At or past that
      // count, the press does nothing.
      if (myBook.CurrentSheetIndex < myBook.Items.Count)
        myBook.AnimateToNextPage (false, 1000);
    }

    private void PreviousPdf_TouchDown (object sender, TouchEventArgs e)
    {
      AnimatePrevious ();
    }

    void AnimatePrevious ()
    {
      // At sheet index zero there is no earlier sheet, so the press is ignored.
      if (myBook.CurrentSheetIndex > 0)
        myBook.AnimateToPreviousPage (true, 1000);
    }

    private void PreviousPdf_MouseDown (object sender, MouseButtonEventArgs e)
    {
      AnimatePrevious ();
    }

    private void NextPdf_MouseDown (object sender, MouseButtonEventArgs e)
    {
      AnimateNext ();
    }
  }
}
