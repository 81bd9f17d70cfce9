/*
 * Checks the image viewer's folder listing and the web browser's default config file, both inside
 * temporary folders. Neither class uses the StandInServer collection.
 */
using System.IO;
using Bellabex.Modules.ImageViewer;
using Bellabex.Modules.Webbrowser.Helper;
using Xunit;

namespace Bellabex.Modules.Tests
{
    public class ImageViewerAndBrowserConfigTests
    {
        [Fact]
        public void ImageViewer_ListsTheFolder_AndAMissingFolderGivesError1()
        {
            using (var folder = new TempFolder())
            {
                // TempFolder only chooses a path, so the folder must be created before files are
                // written into it.
                Directory.CreateDirectory(folder.Path);
                File.WriteAllText(Path.Combine(folder.Path, "a.jpg"), "");
                File.WriteAllText(Path.Combine(folder.Path, "b.jpg"), "");
                // SelectedIndex starts at 1 so the test can show that a successful update resets
                // it to 0.
                var viewModel = new ImageViewerViewModel { SelectedIndex = 1 };

                var result = viewModel.UpdateModule(new ImageViewerUpdateParameters(folder.Path));

                Assert.True(result.Success);
                Assert.Equal(0, result.Code);
                Assert.Equal(2, viewModel.ImagesCollection.Count);
                Assert.Contains(Path.Combine(folder.Path, "b.jpg"), viewModel.ImagesCollection);
                Assert.Equal(0, viewModel.SelectedIndex);

                // A missing folder returns code 1 and keeps the two images listed before.
                var missing = viewModel.UpdateModule(new ImageViewerUpdateParameters(Path.Combine(folder.Path, "none")));

                Assert.False(missing.Success);
                Assert.Equal(1, missing.Code);
                Assert.Equal(2, viewModel.ImagesCollection.Count);
            }
        }

        [Fact]
        public void GetWebbrowserConfig_WritesTheDefaultOnce_AndNeverOverwritesIt()
        {
            using (var folder = new TempFolder())
            {
                // The first call creates the file inside a browser folder that does not exist yet
                // and returns the file's path.
                var config = ConfigHelper.GetWebbrowserConfig(Path.Combine(folder.Path, "browser"));

                Assert.Contains("IsUrlEditable", File.ReadAllText(config));
                // The file is overwritten with minimal content. The second call must return the
                // same path and leave that content as it is.
                File.WriteAllText(config, "<configuration />");

                Assert.Equal(config, ConfigHelper.GetWebbrowserConfig(Path.Combine(folder.Path, "browser")));
                Assert.Equal("<configuration />", File.ReadAllText(config));
            }
        }
    }
}
