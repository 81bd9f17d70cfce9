/*
 * Carries the folder that ImageViewerViewModel.UpdateModule loads image paths from.
 */
namespace Bellabex.Modules.ImageViewer
{
    public class ImageViewerUpdateParameters : IUpdateParameters
    {
        public string Folder { get; set; }

        public ImageViewerUpdateParameters(string folder)
        {
            Folder = folder;
        }
    }
}
