/*
 * A templated control that shows a zodiac wheel and opens an info panel for the sign that is
 * pressed. OnApplyTemplate finds the wheel, the selected-sign shape, the close button and three
 * storyboards in the template. It then wires touch and left-click handlers to each ZodiacBtn on
 * the wheel and to the close button. Pressing a sign shows its geometry, reports it to the view
 * model and marks it Selected. The button pressed last is remembered, and closing the panel sets
 * it back to Normal.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Bellabex.Modules.Horoscope.ViewModel;
using Bellabex.Modules.Horoscope.Model;

namespace Bellabex.Modules.Horoscope.View
{
    [Export]
    public class HoroscopeView : Control
    {
        /// <summary>
        /// Imported through MEF and stored as DataContext, so template bindings resolve against it;
        /// the getter returns null if the context holds anything else.
        /// </summary>
        [Import]
        public HoroscopeViewModel ViewModel
        {
            get { return DataContext as HoroscopeViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Makes the control take its look from the default style keyed by HoroscopeView.
        /// </summary>
        static HoroscopeView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HoroscopeView), new FrameworkPropertyMetadata(typeof(HoroscopeView)));
        }

        private Canvas _zodiacWheel = null;
        /// <summary>
        /// The button now marked Selected, or null; the sign handlers and the close handlers both
        /// read and clear it.
        /// </summary>
        private ZodiacBtn _lastZodiacBtn = null;
        private System.Windows.Shapes.Path _selectedSign = null;
        private Storyboard _infosDysplay = null;
        private Storyboard _closeStoryboard = null;
        private Storyboard _openStoryboard = null;
        private Grid _closeBtn = null;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _zodiacWheel = Template.FindName("ZodiacWheel", this) as Canvas;
            _selectedSign = Template.FindName("SelectedSign", this) as System.Windows.Shapes.Path;
            _infosDysplay = Template.Resources["InfosDysplay"] as Storyboard;
            _closeStoryboard = Template.Resources["CloseStoryboard"] as Storyboard;
            _openStoryboard = Template.Resources["OpenStoryboard"] as Storyboard;

            _closeBtn = Template.FindName("closeBtn", this) as Grid;
            if (_closeBtn != null)
            {
                _closeBtn.TouchDown += CloseBtnOnTouchDown;
                _closeBtn.MouseLeftButtonDown += CloseBtnOnMouseLeftButtonDown;
            }
            // Parcourir les éléments enfants du Canvas
            foreach (var child in _zodiacWheel.Children)
            {
                // Vérifier si l'élément enfant est un bouton
                if (child is ZodiacBtn zodiacBtn)
                {
                    zodiacBtn.TouchDown += ZodiacBtn_OnTouchDown;
                    zodiacBtn.MouseLeftButtonDown += ZodiacBtn_OnMouseLeftButtonDown;
                }
            }
        }

        /// <summary>
        /// The mouse and touch close handlers do the same thing: they play the close animation and
        /// forget the selection, so the next press does not reset a stale button.
        /// </summary>
        private void CloseBtnOnMouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (_closeStoryboard != null)
                _closeStoryboard.Begin(this, Template);
            if (_lastZodiacBtn != null)
            {
                _lastZodiacBtn.SignStatus = ESignStatus.Normal;
                _lastZodiacBtn = null;
            }
        }

        private void CloseBtnOnTouchDown(object sender, TouchEventArgs touchEventArgs)
        {
            if (_closeStoryboard != null)
                _closeStoryboard.Begin(this, Template);
            if (_lastZodiacBtn != null)
            {
                _lastZodiacBtn.SignStatus = ESignStatus.Normal;
                _lastZodiacBtn = null;
            }
        }

        private void ZodiacBtn_OnTouchDown(object sender, TouchEventArgs e)
        {
            ChangeCurrentZodiacSign(sender);
        }

        private void ZodiacBtn_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ChangeCurrentZodiacSign(sender);
        }

        /// <summary>
        /// The previous button goes back to Normal before the new one is marked Selected, so
        /// pressing the same sign twice leaves it Selected.
        /// </summary>
        private void ChangeCurrentZodiacSign(object sender)
        {
            _openStoryboard.Begin(this, Template);
            if (sender is ZodiacBtn zodiacBtn)
            {
                _selectedSign.Data = zodiacBtn.ZodiacSignPathGeometry;
                ViewModel.OnZodiacSelection(zodiacBtn.EZodiacSign);
                if (_lastZodiacBtn != null)
                {
                    _lastZodiacBtn.SignStatus = ESignStatus.Normal;
                }

                zodiacBtn.SignStatus = ESignStatus.Selected;
                _lastZodiacBtn = zodiacBtn;
            }
            _infosDysplay.Begin(this, Template);
        }
    }
}
