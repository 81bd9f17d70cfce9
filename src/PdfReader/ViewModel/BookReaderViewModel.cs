/*
 * Holds the page images shown by the book reader and the reader size derived from them.
 * PopulateReader loads every file in a folder, sorted by the numeric value of its file name.
 * AddToReader appends only the files beyond the count already in Pages, so repeated calls on a
 * growing folder add just the new pages. Each added image recomputes BookReaderWidth and
 * BookReaderHeight, so the last image loaded sets the size.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dymbrary.ViewModels;
using System.Collections.ObjectModel;

namespace Bellabex.Modules.PdfReader.ViewModel
{
  public class BookReaderViewModel : BaseViewModel
  {
    private double _bookReaderWidth;
    private double _bookReaderHeight;
    private ObservableCollection<Image> _pages;

    public ObservableCollection<Image> Pages
    {
      get => _pages;
      set
      {
        _pages = value;
        OnPropertyChanged ("Pages");
      }
    }

    public double BookReaderWidth
    {
      get => _bookReaderWidth;
      set
      {
        _bookReaderWidth = value;
        OnPropertyChanged ("BookReaderWidth");
      }
    }

    public double BookReaderHeight
    {
      get => _bookReaderHeight;
      set
      {
        _bookReaderHeight = value;
        OnPropertyChanged ("BookReaderHeight");
      }
    }

    public BookReaderViewModel ()
    {
      Pages = new ObservableCollection<Image> ();
    }

    public void PopulateReader (string pathFile)
    {
      // Pages are added in the order of their numbers, as AddToReader takes them.
      var files = Directory.GetFiles (pathFile).OrderBy(f => Convert.ToInt32(Path.GetFileNameWithoutExtension(f))).ToArray();
      PopulateReader (files, 0);
    }

    public void PopulateReader (string[] pathFiles, int start)
    {
      int count = pathFiles.Length;
      // Files before start are skipped. A start at or past the array length adds nothing.
      for (int i = start; i < count; i++) {
        AddImage (pathFiles[i]);
      }
      OnPropertyChanged ("");
    }


    void AddImage (string img)
    {
      var bitmap = new BitmapImage (new Uri (img));

      var image = new Image
      {
        Source = bitmap,
        Stretch = Stretch.Uniform
      };

      // Example: a 1000×800 bitmap gives (1050)*2=2100>1920, so ratio≈0.914. Then 0.914*800+50≈781
      // stays under 900, giving width≈1829 and height≈731.
      double ratio = 1f;
      if ((bitmap.PixelWidth + 50) * 2 > 1920)
        ratio = 1920d / ((bitmap.PixelWidth + 50) * 2);
      // This check uses the ratio left by the width check. When it fires, it replaces that ratio
      // outright rather than shrinking it further.
      if (ratio * bitmap.PixelHeight + 50f > 900)
        ratio = 900d / (bitmap.PixelHeight + 50);

      // The width is doubled, so it spans two pages side by side.
      BookReaderWidth = ratio * bitmap.PixelWidth * 2;
      BookReaderHeight = ratio * bitmap.PixelHeight;

      RenderOptions.SetBitmapScalingMode (image,
        BitmapScalingMode.HighQuality);

      RenderOptions.SetEdgeMode (image, EdgeMode.Aliased);
      Pages.Add (image);
    }

    public void AddToReader (string pathFile)
    {
      var files = Directory.GetFiles (pathFile);
      // Pages already loaded are assumed to match the first files in numeric order, so that many
      // are skipped.
      int skip = Pages.Count;
      // If the folder holds fewer files than Pages, take is negative and Take yields nothing, so
      // no page is added.
      int take = files.Length - skip;

      foreach (string item in files.OrderBy(f => Convert.ToInt32(Path.GetFileNameWithoutExtension(f))).Skip (skip).Take (take)) {
          AddImage (item);
        Console.WriteLine ("Adding: {0}", item);
      }
      Console.WriteLine ("Skipped {0} added {1}", skip, take);
    }
  }
}
