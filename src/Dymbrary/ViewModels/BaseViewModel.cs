using System.ComponentModel;

namespace Dymbrary.ViewModels
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for a property name ("" for all of them).
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
