using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Dymbrary.VirtualKeyboard.ViewModel;

namespace Dymbrary.VirtualKeyboard.View
{
    /// <summary>
    /// The on-screen keyboard (lookless: its keys come from the theme style, bound to the view model's rows).
    /// It starts with its own view model as DataContext; a host may hand it another one. It never takes the
    /// keyboard focus, so the focused text box keeps it while keys are pressed. When the view model is
    /// manipulable, a touch drag moves the keyboard through the last TranslateTransform of its RenderTransform.
    /// </summary>
    [Export]
    public class VirtualKeyboardView : Control
    {
        static VirtualKeyboardView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VirtualKeyboardView),
                new FrameworkPropertyMetadata(typeof(VirtualKeyboardView)));
            FocusableProperty.OverrideMetadata(typeof(VirtualKeyboardView), new FrameworkPropertyMetadata(false));
        }

        public VirtualKeyboardView()
        {
            Width = 800;
            Height = 340;
            DataContext = new VirtualKeyBoardViewModel();
            AddHandler(TouchDownEvent, new System.EventHandler<TouchEventArgs>(OnKeyTouchDown));
        }

        public VirtualKeyBoardViewModel ViewModel
        {
            get { return DataContext as VirtualKeyBoardViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// A touch on a key presses it at once, so that keys work even while the keyboard takes touch drags
        /// (a manipulation keeps touches from being promoted to mouse clicks). Handling the touch also keeps it
        /// from being promoted to a second, mouse click.
        /// </summary>
        private void OnKeyTouchDown(object sender, TouchEventArgs e)
        {
            for (var element = e.OriginalSource as DependencyObject; element != null && element != this;
                element = VisualTreeHelper.GetParent(element))
            {
                var key = element as ButtonBase;
                if (key != null)
                {
                    if (key.Command != null && key.Command.CanExecute(key.CommandParameter))
                        key.Command.Execute(key.CommandParameter);
                    e.Handled = true;
                    return;
                }
            }
        }

        protected override void OnManipulationStarting(ManipulationStartingEventArgs e)
        {
            base.OnManipulationStarting(e);
            if (ViewModel != null && ViewModel.IsManipulable)
            {
                e.ManipulationContainer = VisualTreeHelper.GetParent(this) as IInputElement;
                e.Mode = ManipulationModes.Translate;
            }
        }

        protected override void OnManipulationDelta(ManipulationDeltaEventArgs e)
        {
            base.OnManipulationDelta(e);
            if (ViewModel == null || !ViewModel.IsManipulable)
                return;

            var group = RenderTransform as TransformGroup;
            var translate = (group != null ? group.Children.OfType<TranslateTransform>().LastOrDefault() : null)
                            ?? RenderTransform as TranslateTransform;
            if (translate == null || translate.IsFrozen)
            {
                translate = new TranslateTransform();
                var wrapper = new TransformGroup();
                wrapper.Children.Add(RenderTransform);
                wrapper.Children.Add(translate);
                RenderTransform = wrapper;
            }
            translate.X += e.DeltaManipulation.Translation.X;
            translate.Y += e.DeltaManipulation.Translation.Y;
            e.Handled = true;
        }
    }
}
