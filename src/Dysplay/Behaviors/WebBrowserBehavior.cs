/*
 * Attached string property Body that, whenever its value changes, loads that string into a WPF
 * WebBrowser as its page content through NavigateToString. It works only on WebBrowser elements:
 * setting it on any other element makes the cast in the change callback throw.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay.Behaviors
{
    public class WebBrowserBehavior
    {
        public static readonly DependencyProperty BodyProperty = DependencyProperty.RegisterAttached("Body",
            typeof(string), typeof(WebBrowserBehavior), new PropertyMetadata(OnChanged));

        public static string GetBody( DependencyObject dependencyObject )
        {
            return (string)dependencyObject.GetValue(BodyProperty);
        }

        public static void SetBody(DependencyObject dependencyObject, string body )
        {
            dependencyObject.SetValue(BodyProperty, body);
        }

        /// <summary>
        /// Runs only when the stored value actually changes, so setting Body to the same string
        /// again does not reload the page.
        /// </summary>
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WebBrowser)d).NavigateToString((string)e.NewValue);
        }
    }
}
