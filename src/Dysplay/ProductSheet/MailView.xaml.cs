/*
 * Templated touch control for writing an e-mail with an on-screen keyboard. OnApplyTemplate looks
 * up the named template parts and storyboards and wires their events, and the handlers below rely
 * on what it found. Keys from the virtual keyboard's view model are turned into routed key and
 * text-input events. These are raised on whichever of Body or MailBox has keyboard focus, so the
 * text boxes edit themselves as they would for hardware keys. Focus changes, touches on the
 * ribbons and Escape start the show or hide storyboards. The manipulation handlers keep drags on
 * the keyboard and text boxes from reaching ancestors.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Dymbrary.VirtualKeyboard;
using Dymbrary.VirtualKeyboard.Event;
using Dymbrary.VirtualKeyboard.View;
using Dymbrary.VirtualKeyboard.ViewModel;

namespace Bellabex.Modules.Dysplay.ProductSheet
{
    public class MailView : Control
    {
        /// <summary>
        /// Typed view over DataContext; null when the data context is not a MailViewModel.
        /// </summary>
        public MailViewModel ViewModel
        {
            get { return DataContext as MailViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Points the default style key at MailView, so the control takes its template from the
        /// style defined for this type; that template supplies the parts looked up in
        /// OnApplyTemplate.
        /// </summary>
        static MailView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MailView), new FrameworkPropertyMetadata(typeof(MailView)));
        }

        #region Private Fields

        /// <summary>
        /// Set by a manipulation delta on the keyboard or either text box, and cleared when that
        /// gesture's inertia starts, so only the inertia of a drag is swallowed.
        /// </summary>
        private bool _isManipulated;

        /// <summary>
        /// Template parts assigned in OnApplyTemplate; null before then, or when the template has
        /// no matching part.
        /// </summary>
        public TextBox MailBox;
        public TextBox Body;

        public Border Keyboarder;
        public VirtualKeyboardView VirtualKeyboard;

        /// <summary>
        /// Storyboards from the template's resources. Every call that begins the show storyboard
        /// stops the hide storyboard, and every call that begins the hide storyboard stops the show
        /// one.
        /// </summary>
        private Storyboard _showKeyboard;
        private Storyboard _hideKeyboard;

        #endregion

        public MailView()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            Dymbrary.Localization.ResourceManagerService.RegisterManager("Dysplay", Dysplay.ResourceManager, true);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The keyboard must be the direct child of the Border named Keyboarder; any other
            // child leaves VirtualKeyboard null, and the keyboard wiring below is skipped.
            Keyboarder = Template.FindName("Keyboarder", this) as Border;
            if (Keyboarder != null)
                VirtualKeyboard = Keyboarder.Child as VirtualKeyboardView;

            if (VirtualKeyboard != null)
            {
                VirtualKeyboard.DataContext = new VirtualKeyBoardViewModel();
                // The keyboard and both text boxes share the manipulation handlers and the
                // _isManipulated flag.
                VirtualKeyboard.ManipulationInertiaStarting += Contact_OnManipulationInertiaStarting;
                VirtualKeyboard.ManipulationDelta += Contact_OnManipulationDelta;

                VirtualKeyboard.ViewModel.EnterPressed += ViewModelOnEnterPressed;
                VirtualKeyboard.ViewModel.EscapePressed += ViewModelOnEscapePressed;
                VirtualKeyboard.ViewModel.OnVirtualKeyboardEvent += ViewModelOnOnVirtualKeyboardEvent;
            }

            // Each FrameworkElement child of the CheckCopy canvas becomes a touch target that
            // toggles ViewModel.CopyTo.
            var canvas = Template.FindName("CheckCopy", this) as Canvas;
            if (canvas != null)
            {
                foreach (var child in canvas.Children)
                {
                    var element = child as FrameworkElement;
                    if (element != null) element.TouchDown += CheckBox_OnTouchDown;
                }
            }

            var ribbon1 = Template.FindName("Ribbon", this) as System.Windows.Shapes.Rectangle;
            var ribbon2 = Template.FindName("Ribbon2", this) as System.Windows.Shapes.Rectangle;
            if (ribbon1 != null) ribbon1.TouchDown += Grid_OnTouchDown;
            if (ribbon2 != null) ribbon2.TouchDown += Grid_OnTouchDown;

            MailBox = Template.FindName("MailBox", this) as TextBox;
            if (MailBox != null)
            {
                // Starting a touch manipulation on a text box shows the keyboard, even before
                // focus moves.
                MailBox.ManipulationStarted += MailBoxOnManipulationStarted;
                MailBox.ManipulationDelta += Contact_OnManipulationDelta;
                MailBox.ManipulationInertiaStarting += Contact_OnManipulationInertiaStarting;

                MailBox.GotFocus += OnGotKeyboardFocus;
                MailBox.LostFocus += OnLostKeyboardFocus;
            }

            Body = Template.FindName("Body", this) as TextBox;
            if (Body != null)
            {
                Body.ManipulationStarted += MailBoxOnManipulationStarted;

                Body.GotFocus += OnGotKeyboardFocus;
                Body.LostFocus += OnLostKeyboardFocus;
                Body.ManipulationDelta += Contact_OnManipulationDelta;
                // Marking boundary feedback as handled stops WPF from moving the window when a pan
                // in Body goes past its scroll limit.
                Body.ManipulationBoundaryFeedback += (sender, args) => { args.Handled = true; };
                Body.ManipulationInertiaStarting += Contact_OnManipulationInertiaStarting;
            }

            // The as casts give null when the template has no resource under that key.
            _showKeyboard = Template.Resources["ShowKeyboard"] as Storyboard;
            _hideKeyboard = Template.Resources["HideKeyboard"] as Storyboard;
        }

        /// <summary>
        /// Routes one virtual key press to the focused text box. Body is checked before MailBox; if
        /// neither has keyboard focus, the keyboard is hidden and the key is dropped. A printable
        /// key becomes a TextInput event carrying the key's text: pressing a letter key raises
        /// TextInput with that letter, and the focused TextBox inserts it at its caret.
        /// </summary>
        private void ViewModelOnOnVirtualKeyboardEvent(object sender, IVirtualKeyboardEvent virtualkeyboardevent)
        {
            FrameworkElement focus;

            if (Body.IsKeyboardFocused)
            {
                focus = Body;
            }
            else
            {
                if (MailBox.IsKeyboardFocused)
                {
                    focus = MailBox;
                }
                else
                {
                    _hideKeyboard.Begin(this, Template);
                    _showKeyboard.Stop();
                    return;
                }
            }

            string values = string.Empty;
            if (!virtualkeyboardevent.IsCommandKey)
            {
                values = virtualkeyboardevent.GetValue();
            }
            else
            {
                // Command keys are mapped to an ESpecialKey. Back, Left and Right send only a
                // key-down/key-up pair and return. Null, X and Enter fall through to the TextInput
                // event below with an empty string.
                ESpecialKey key = KeyHelper.GetSpecialKey(virtualkeyboardevent);

                // The synthetic KeyEventArgs need the text box's PresentationSource; when it is
                // null, the key events are skipped.
                PresentationSource source =
                    PresentationSource.FromVisual(focus);

                switch (key)
                {
                    case ESpecialKey.Null:
                        break;
                    case ESpecialKey.X:
                        break;
                    case ESpecialKey.Enter:
                        if (source != null)
                        {
                            // Each key is sent as KeyDown followed by KeyUp on the primary
                            // keyboard device with timestamp 0, like a full key press.
                            focus.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0,
                                Key.Return)
                            {
                                RoutedEvent = Keyboard.KeyDownEvent
                            });

                            focus.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0,
                                Key.Return)
                            {
                                RoutedEvent = Keyboard.KeyUpEvent
                            });
                        }
                        break;
                    case ESpecialKey.Escape:
                        _hideKeyboard.Begin(this, Template);
                        _showKeyboard.Stop();
                        return;
                    case ESpecialKey.Back:
                        if (source != null)
                        {
                            focus.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0,
                                Key.Back)
                            {
                                RoutedEvent = Keyboard.KeyDownEvent
                            });

                            focus.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0,
                                Key.Back)
                            {
                                RoutedEvent = Keyboard.KeyUpEvent
                            });
                        }

                        return;
                    case ESpecialKey.Left:
                        if (source != null)
                        {
                            focus.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0,
                                Key.Left)
                            {
                                RoutedEvent = Keyboard.KeyDownEvent
                            });

                            focus.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0,
                                Key.Left)
                            {
                                RoutedEvent = Keyboard.KeyUpEvent
                            });
                        }

                        return;
                    case ESpecialKey.Right:
                        if (source != null)
                        {
                            focus.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0,
                                Key.Right)
                            {
                                RoutedEvent = Keyboard.KeyDownEvent
                            });

                            focus.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0,
                                Key.Right)
                            {
                                RoutedEvent = Keyboard.KeyUpEvent
                            });
                        }

                        return;
                    default:
                        // Any ESpecialKey value without a case here throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
            // Reached for printable keys and for Null, X and Enter; the composition names this
            // view as its source.
            focus.RaiseEvent(new TextCompositionEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                new TextComposition(InputManager.Current, this, values))
            {
                RoutedEvent = TextCompositionManager.TextInputEvent
            });
        }

        /// <summary>
        /// OnUnloaded detaches the Enter handler; a later load attaches it again, once.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (VirtualKeyboard == null) return;
            VirtualKeyboard.ViewModel.EnterPressed -= ViewModelOnEnterPressed;
            VirtualKeyboard.ViewModel.EnterPressed += ViewModelOnEnterPressed;
        }

        private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            VirtualKeyboard.ViewModel.EnterPressed -= ViewModelOnEnterPressed;
            MailBox.GotKeyboardFocus -= OnGotKeyboardFocus;
            MailBox.LostKeyboardFocus -= OnLostKeyboardFocus;
            Body.GotKeyboardFocus -= OnGotKeyboardFocus;
            Body.LostKeyboardFocus -= OnLostKeyboardFocus;
        }

        /// <summary>
        /// Leaving a text box hides the keyboard. The storyboard begins with the template as its
        /// name scope, so its targets resolve to elements inside the template.
        /// </summary>
        private void OnLostKeyboardFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            _hideKeyboard.Begin(this, Template);
            _showKeyboard.Stop(this);
        }

        private void OnGotKeyboardFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            _showKeyboard.Begin(this, Template);
            _hideKeyboard.Stop(this);
        }

        /// <summary>
        /// Runs the view model's EnterCommand with a null parameter; throws if DataContext is not a
        /// MailViewModel.
        /// </summary>
        private void ViewModelOnEnterPressed()
        {
            ViewModel.EnterCommand.Execute(null);
        }

        private void ViewModelOnEscapePressed()
        {
            _hideKeyboard.Begin(this, Template);
            _showKeyboard.Stop(this);
        }

        /// <summary>
        /// Attached to the Ribbon and Ribbon2 rectangles; a touch there hides the keyboard.
        /// </summary>
        private void Grid_OnTouchDown(object sender, TouchEventArgs e)
        {
            _hideKeyboard.Begin(this, Template);
            _showKeyboard.Stop(this);
        }

        private void MailBoxOnManipulationStarted(object sender,
            ManipulationStartedEventArgs manipulationStartedEventArgs)
        {
            _showKeyboard.Begin(this, Template);
            _hideKeyboard.Stop(this);
        }

        /// <summary>
        /// Flips CopyTo on each touch-down, so a single tap toggles it once and two fingers landing
        /// on the target toggle it twice.
        /// </summary>
        private void CheckBox_OnTouchDown(object sender, TouchEventArgs e)
        {
            ViewModel.CopyTo = !ViewModel.CopyTo;
        }

        /// <summary>
        /// Handling every delta stops the routed event from bubbling, so ancestors do not receive
        /// the drag.
        /// </summary>
        private void Contact_OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            _isManipulated = true;
            e.Handled = true;
        }

        /// <summary>
        /// Only a gesture that produced a delta has its inertia handled; the flag is then reset for
        /// the next gesture.
        /// </summary>
        private void Contact_OnManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            if (_isManipulated)
                e.Handled = true;
            _isManipulated = false;
        }
    }
}
