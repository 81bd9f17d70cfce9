using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Bellabex.Modules.Webbrowser
{
    /// <summary>
    /// Icon of a link in the browser bar, with the states Highlighted and NotHighlighted. Its DataContext is a
    /// LinkButtonViewModel; touching it hands the link's address to the view model's OnTouchProcess.
    /// </summary>
    public class LinkButton : Control
    {
        static LinkButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LinkButton), new FrameworkPropertyMetadata(typeof(LinkButton)));
        }

        public LinkButton(string url, string iconPath)
        {
            DataContext = new LinkButtonViewModel(url, iconPath);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
            var viewModel = DataContext as LinkButtonViewModel;
            if (viewModel?.OnTouchProcess != null)
                viewModel.OnTouchProcess(viewModel.Url);
        }
    }
}
