/*
 * Loads every file path of a folder into a bound list and selects the first item. UpdateModule
 * forwards the folder to Load and wraps the result and error code in an UpdateError.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.ImageViewer
{
    [Export]
    public class ImageViewerViewModel : BaseViewModel, IModuleViewModel, IUpdatableModule<ImageViewerUpdateParameters>
    {
        private ObservableCollection<string> _imagesCollection;
        private int _selectedIndex;

        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        public ObservableCollection<string> ImagesCollection
        {
            get
            {
                return _imagesCollection;
            }
            set
            {
                _imagesCollection = value;
                OnPropertyChanged("ImagesCollection");
            }
        }



        /// <summary>
        /// A null argument returns a default UpdateError and leaves the current list unchanged.
        /// </summary>
        public UpdateError UpdateModule(ImageViewerUpdateParameters args = null)
        {
            if (args == null) return new UpdateError();
            int errorCode;
            bool result = Load(args.Folder, out errorCode);
            return new UpdateError(errorCode, "", result);
        }




        /// <summary>
        /// The error codes are 0 for success, 1 for a missing folder, 2 for denied access and 3 for
        /// any other exception. Files of every type are listed. A missing folder or a GetFiles
        /// failure keeps the previous list. SelectedIndex becomes 0 even when the folder is empty.
        /// </summary>
        public bool Load(string folder, out int error)
        {
            try
            {
                if (!Directory.Exists(folder))
                {
                    error = 1;
                    return false;
                }
                var files = Directory.GetFiles(folder);
                ImagesCollection = new ObservableCollection<string>();
                foreach (var file in files)
                    ImagesCollection.Add(file);
                error = 0;
                SelectedIndex = 0;
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                error = 2;
                return false;
            }
            catch (System.Exception)
            {
                error = 3;
                return false;
            }
        }
    }
}
