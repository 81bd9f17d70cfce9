/*
 * A templated control whose look comes from the default style keyed to its own type, with a
 * PdfViewModel as its data context.
 */
using Dymbrary.Localization;
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class PdfGalleryView : Control
    {
        /// <summary>
        /// Reads back null when DataContext holds anything other than a PdfViewModel.
        /// </summary>
        public PdfViewModel ViewModel { get { return DataContext as PdfViewModel; } set { DataContext = value; } }
        static PdfGalleryView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PdfGalleryView), new FrameworkPropertyMetadata(typeof(PdfGalleryView)));
        }

        public PdfGalleryView()
        {
            ResourceManagerService.RegisterManager("Dysplay", Dysplay.ResourceManager, true);
        }
    }
}
