/*
 * A templated map marker driven by touch: touch down plays the template's "TouchDown" storyboard,
 * and touch up runs the view model's SelectionCommand, then plays "TouchUp". The storyboards are
 * fetched in OnApplyTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Bellabex.Modules.Dysplay.UiElements
{
    public class Marker : Control
    {
        private Storyboard _downStoryboard;
        private Storyboard _upStoryboard;

        public MarkerViewModel ViewModel { get { return DataContext as MarkerViewModel; } set { DataContext = value; } }

        static Marker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Marker), new FrameworkPropertyMetadata(typeof(Marker)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            TouchDown += OnTouchDown;
            TouchUp += OnTouchUp;
            // Using as leaves a field null when the template lacks that key or holds another type,
            // and the handlers then skip that animation.
            _downStoryboard = Template.Resources["TouchDown"] as Storyboard;
            _upStoryboard = Template.Resources["TouchUp"] as Storyboard;
        }

        private void OnTouchUp(object sender, System.Windows.Input.TouchEventArgs touchEventArgs)
        {
            // The map takes manipulations, so a touch is not promoted to the template's mouse click:
            // it selects the marker here.
            ViewModel.SelectionCommand.Execute(null);
            if (_upStoryboard != null)
            {
                // Passing the template lets the storyboard resolve its target names inside the
                // control's template.
                _upStoryboard.Begin(this, Template);
            }
        }

        private void OnTouchDown(object sender, System.Windows.Input.TouchEventArgs touchEventArgs)
        {
            if (_downStoryboard != null)
            {
                _downStoryboard.Begin(this, Template);
            }
        }
    }
}
