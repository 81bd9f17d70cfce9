/*
 * Exposes Value, Maximum and ThumbVisibility as dependency properties on a user control built from
 * its XAML part, so bindings, styles and animations can set the slider's position, range and
 * thumb.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bellabex.Modules.Dysplay
{
    /// <summary>
    /// Logique d'interaction pour MiniProgressSlider.xaml
    /// </summary>
    public partial class ProgressSlider : UserControl
    {
        public ProgressSlider()
        {
            // Builds the visual tree declared in the XAML part of this partial class.
            InitializeComponent();
        }

        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Valeur du slider")]
        public double Value
        {
            get
            {
                return (double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }
        /// <summary>
        /// Registered with a default of 0.0 and no coercion or validation, so Value is not kept
        /// between 0 and Maximum here: setting 150 with the default Maximum of 100 stores 150.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(ProgressSlider), new PropertyMetadata(0.0d));

        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Maximum du slider")]
        public double Maximum
        {
            get
            {
                return (double)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
            }
        }
        /// <summary>
        /// Bindings and styles write the dependency property directly, not through the CLR setters
        /// above, so any logic added to a setter would not run for them.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(ProgressSlider), new PropertyMetadata(100.0d));

        public Visibility ThumbVisibility
        {
            get { return (Visibility)GetValue(ThumbVisibilityProperty); }
            set { SetValue(ThumbVisibilityProperty, value); }
        }
        public static readonly DependencyProperty ThumbVisibilityProperty = DependencyProperty.Register("ThumbVisibility", typeof(Visibility), typeof(ProgressSlider), new PropertyMetadata(Visibility.Visible));
    }
}
