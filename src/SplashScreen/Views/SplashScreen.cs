/*
 * Defines a borderless, transparent, non-resizable splash window centred on screen. Its look comes
 * from a style keyed to its own type, and its data comes from the DataContext via ViewModel. Once
 * the template is applied, a rectangle named Draggable lets the user drag the window. Each binding
 * update on the element named WelcomeText fades it out and back in. A LabelButton control in the
 * same file switches between the Default, Over and Press visual states from mouse events on its
 * template's Border.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Bellabex.Modules.SplashScreen.Models;

namespace Bellabex.Modules.SplashScreen.Views
{
    /// <summary>
    /// Represents splash screen.
    /// </summary>
    public class SplashScreen : Window
    {
        /// <summary>
        /// Overriding the default style key makes WPF look up a style keyed to SplashScreen rather
        /// than Window, which is where the Draggable and WelcomeText template parts come from.
        /// </summary>
        static SplashScreen()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SplashScreen), new FrameworkPropertyMetadata(typeof(SplashScreen)));
        }

        public SplashScreen()
        {
            // WPF allows AllowsTransparency only together with WindowStyle.None, so both are set
            // here before the window can be shown.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            AllowsTransparency = true;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
        }

        /// <summary>
        /// Gets or sets the view model that provides the data.
        /// </summary>
        public ISplashScreenViewModel ViewModel { get { return DataContext as ISplashScreenViewModel; } set { DataContext = value; } }

        /// <summary>
        /// The template must contain a Rectangle named Draggable and an element named WelcomeText,
        /// because their FindName results are used without null checks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Rectangle rect = Template.FindName("Draggable", this) as Rectangle;
            // The window has no title bar, so this rectangle is the only way to move it, with the
            // left button, which DragMove needs.
            rect.MouseDown += (d, e) => { if (e.ChangedButton == MouseButton.Left) DragMove(); };
            // TargetUpdated only fires for bindings on that element that set
            // NotifyOnTargetUpdated, so each such update of the welcome text starts the fade.
            Binding.AddTargetUpdatedHandler(Template.FindName("WelcomeText", this) as DependencyObject, TextBlock_OnTargetUpdated);
        }

        /// <summary>
        /// Set while a fade is running, so that text updates arriving within about one second of a
        /// fade's start are shown at once without starting another fade.
        /// </summary>
        private bool _animating;
        private void TextBlock_OnTargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (_animating)
            {
                return;
            }
            // Timeline: from 0 to 0.5 s the opacity goes from 1 to 0, and from 0.5 s to 1.0 s it
            // goes from 0 back to 1. FillBehavior.Stop drops each animation's value when it ends,
            // so the opacity falls back to its base value.
            DoubleAnimation opac = new DoubleAnimation(1, 0, TimeSpan.FromSeconds(0.5), FillBehavior.Stop);
            DoubleAnimation opacBack = new DoubleAnimation(0, 1, TimeSpan.FromSeconds(0.5), FillBehavior.Stop);
            // This delay starts the fade-in only when the fade-out has finished, so the two
            // animations never drive Opacity at the same time.
            opacBack.BeginTime = TimeSpan.FromSeconds(0.5d);
            Storyboard sb = new Storyboard();
            Storyboard.SetTarget(opac, sender as FrameworkElement);
            Storyboard.SetTargetProperty(opac, new PropertyPath("(UIElement.Opacity)"));
            sb.Children.Add(opac);
            Storyboard.SetTarget(opacBack, sender as FrameworkElement);
            Storyboard.SetTargetProperty(opacBack, new PropertyPath("(UIElement.Opacity)"));
            sb.Children.Add(opacBack);
            // Cleanup is queued through the Dispatcher so it runs on the UI thread after the
            // Completed handler returns. It detaches both animations and stops the storyboard.
            sb.Completed += (d, f) =>
            {
                Dispatcher.InvokeAsync(() =>
                {
                    if (sb.Children != null)
                    {
                        sb.Children.Remove(opac);
                        sb.Children.Remove(opacBack);
                    }
                    sb.Stop();
                    sb = null;
                });
            };
            // The 1000 ms delay matches the storyboard's total length of 0.5 s plus 0.5 s. The
            // flag is cleared on a thread-pool continuation, not on the UI thread.
            Task.Delay(1000).ContinueWith(d => { _animating = false; });
            sb.Begin();
            _animating = true;
        }
    }
}

namespace Bellabex.Modules.SplashScreen.Views
{
    /// <summary>
    /// Represents a label button with touch states.
    /// </summary>
    [TemplateVisualState(Name = "Default", GroupName = "TouchState")]
    [TemplateVisualState(Name = "Over", GroupName = "TouchState")]
    [TemplateVisualState(Name = "Press", GroupName = "TouchState")]
    public class LabelButton : Control
    {
        /// <summary>
        /// Gets or sets the label content.
        /// </summary>
        public string LabelContent { get { return (string)GetValue(LabelContentProperty); } set { SetValue(LabelContentProperty, value); } }

        /// <summary>
        /// Gets or sets the foreground.
        /// </summary>
        public SolidColorBrush Foreground { get { return (SolidColorBrush)GetValue(ForegroundProperty); } set { SetValue(ForegroundProperty, value); } }

        /// <summary>
        /// Gets or sets the geometry.
        /// </summary>
        public StreamGeometry Geometry { get { return (StreamGeometry)GetValue(GeometryProperty); } set { SetValue(GeometryProperty, value); } }

        /// <summary>
        /// Gets or sets the corner radius.
        /// </summary>
        public CornerRadius CornerRadius { get { return (CornerRadius)GetValue(CornerRadiusProperty); } set { SetValue(CornerRadiusProperty, value); } }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        public FontWeight FontWeight { get { return (FontWeight)GetValue(FontWeightProperty); } set { SetValue(FontWeightProperty, value); } }

        /// <summary>
        /// Gets or sets the hover color.
        /// </summary>
        public SolidColorBrush HoverBrush { get { return (SolidColorBrush)GetValue(HoverBrushProperty); } set { SetValue(HoverBrushProperty, value); } }

        /// <summary>
        /// Text property.
        /// </summary>
        public static readonly DependencyProperty LabelContentProperty
            = DependencyProperty.Register("LabelContent", typeof(string), typeof(LabelButton), new PropertyMetadata(null));

        /// <summary>
        /// Foreground property.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty
            = DependencyProperty.Register("Foreground", typeof(SolidColorBrush), typeof(LabelButton), new PropertyMetadata(null));

        /// <summary>
        /// The template part named Border; its mouse events drive every visual state change of this
        /// control.
        /// </summary>
        private Border _border;

        /// <summary>
        /// Geometry property.
        /// </summary>
        public static readonly DependencyProperty GeometryProperty
            = DependencyProperty.Register("Geometry", typeof(StreamGeometry), typeof(LabelButton), new PropertyMetadata(null));

        /// <summary>
        /// CornerRadius property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty
            = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(LabelButton), new PropertyMetadata(new CornerRadius()));

        /// <summary>
        /// FontWeight property.
        /// </summary>
        public static readonly DependencyProperty FontWeightProperty
            = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(LabelButton), new PropertyMetadata(new FontWeight()));

        /// <summary>
        /// HoverBrush property.
        /// </summary>
        public static readonly DependencyProperty HoverBrushProperty
            = DependencyProperty.Register("HoverBrush", typeof(SolidColorBrush), typeof(LabelButton), new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Same default style key override as the splash window, so the LabelButton template is
        /// found under its own type.
        /// </summary>
        static LabelButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelButton), new FrameworkPropertyMetadata(typeof(LabelButton)));
        }

        /// <summary>
        /// If the template has no element named Border, no handlers are attached and the control
        /// never changes its visual state.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _border = Template.FindName("Border", this) as Border;
            if (_border != null)
            {
                // Releasing the left button returns the control to Default rather than Over, even
                // while the pointer stays on the border.
                _border.MouseLeftButtonUp += delegate (object sender, MouseButtonEventArgs args)
                {
                    VisualStateManager.GoToState(this, "Default", true);
                };

                _border.MouseLeave += delegate (object sender, MouseEventArgs args)
                {
                    VisualStateManager.GoToState(this, "Default", true);
                };

                _border.MouseLeftButtonDown += delegate (object sender, MouseButtonEventArgs args)
                {
                    VisualStateManager.GoToState(this, "Press", true);
                };

                _border.MouseEnter += delegate (object sender, MouseEventArgs args)
                {
                    // Over is entered only when the pointer really is over the control. The true
                    // argument lets the template animate the transition.
                    if (IsMouseOver)
                        VisualStateManager.GoToState(this, "Over", true);
                };
            }
        }
    }
}
