/*
 * Wraps a templated PasswordBox so it can be typed into from an on-screen keyboard view model as
 * well as from real keys. While the inner box holds keyboard focus, the control listens to the
 * view model's key events and replays them into the box as text input or as synthetic key down/up
 * pairs. Losing focus, unloading or disposing stops that listening. Each focus change is published
 * as a KeyboardEvent on the screen menu's event aggregator, and each password change is copied
 * into an attached property on the inner box.
 */
using Dymbrary.VirtualKeyboard;
using Dymbrary.VirtualKeyboard.Event;
using Dymbrary.VirtualKeyboard.ViewModel;
using Bellabex.Modules.LockedMenu.Events;
using Bellabex.Modules.LockedMenu.ViewModel;
using Prism.Events;
using System;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Bellabex.Modules.LockedMenu.View
{
	public class PasswordBoxKeyboard : Control, IDisposable
	{
		public static readonly DependencyProperty PasswordSecureStringProperty =
			DependencyProperty.Register("PasswordSecureString", typeof (SecureString), typeof (PasswordBoxKeyboard),
				new PropertyMetadata(null));

		public SecureString PasswordSecureString
		{
			get {return (SecureString)GetValue(PasswordSecureStringProperty);}
			set
			{
				SetValue(PasswordSecureStringProperty, value);
			}
		}

		private PasswordBox _passwordBox;
		/// <summary>
		/// Defaults to the keyboard view model held statically by ScreenMenu. Reading that field
		/// runs ScreenMenu's static constructor first, so the default is the instance that
		/// constructor creates. Every PasswordBoxKeyboard that does not set its own view model
		/// shares it.
		/// </summary>
		public static readonly DependencyProperty KeyBoardViewModelProperty =
			DependencyProperty.Register("KeyBoardViewModel", typeof (VirtualKeyBoardViewModel), typeof (PasswordBoxKeyboard),
				new PropertyMetadata(ScreenMenu.VirtualKeyBoardViewModel));

		public VirtualKeyBoardViewModel KeyBoardViewModel
		{
			get {return (VirtualKeyBoardViewModel)GetValue(KeyBoardViewModelProperty);}
			set
			{
				SetValue(KeyBoardViewModelProperty, value);
			}
		}

		/// <summary>
		/// When true, the inner box takes focus as soon as the control loads.
		/// </summary>
		public static readonly DependencyProperty FocusOnLoadProperty =
			DependencyProperty.Register("FocusOnLoad", typeof (bool), typeof (PasswordBoxKeyboard),
				new PropertyMetadata(false));

		public bool FocusOnLoad
		{
			get {return (bool)GetValue(FocusOnLoadProperty);}
			set
			{
				SetValue(FocusOnLoadProperty, value);
			}
		}

		/// <summary>
		/// Points the default style key at this type, so the control's look and its part named
		/// PasswordBox come from a theme style keyed to it.
		/// </summary>
		static PasswordBoxKeyboard()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof (PasswordBoxKeyboard),
				new FrameworkPropertyMetadata(typeof (PasswordBoxKeyboard)));
		}

		public PasswordBoxKeyboard()
		{
			Unloaded += this.OnUnloaded;
			Loaded += this.OnLoaded;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Null when the template has no PasswordBox part with that name. Members that use it
			// either check for null or can only run after its events were hooked.
			_passwordBox = Template.FindName("PasswordBox", this) as PasswordBox;
		}

		~PasswordBoxKeyboard()
		{
			this.Dispose();
		}

        /// <summary>
        /// Hides UIElement.Focus. Focusing is queued at ContextIdle priority, so it runs after
        /// pending layout and render work, such as a panel that was just made visible. If there is
        /// no inner box, it does nothing.
        /// </summary>
        public void Focus()
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
            {
                if (_passwordBox != null)
                {
                    _passwordBox.Focus();
                }
            }));
        }

		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			// Forces the template in now, so _passwordBox is found before its events are wired.
			// Loaded can fire again after an unload; OnUnloaded removes these handlers, so they do
			// not stack.
			this.ApplyTemplate();
			if (_passwordBox != null)
			{
				// Subscribing on focus and unsubscribing on focus loss means only the box that
				// holds keyboard focus reacts to virtual key presses.
				_passwordBox.GotKeyboardFocus+= OnVmKeyboardFocus;
				_passwordBox.LostKeyboardFocus+= OnVmKeyboardFocusLost;
				_passwordBox.PasswordChanged+=this.OnPasswordChanged;
                if (FocusOnLoad)
                {
                    _passwordBox.Focus();
                }
			}
		}

		private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
		{
			if (_passwordBox != null)
			{
				_passwordBox.GotKeyboardFocus -= OnVmKeyboardFocus;
				_passwordBox.LostKeyboardFocus -= OnVmKeyboardFocusLost;
				_passwordBox.PasswordChanged -= this.OnPasswordChanged;
                if (FocusOnLoad)
                {
                    _passwordBox.Focus();
                }
			}
			// Runs after the handlers are removed, so an unload also publishes a focus-lost event
			// and detaches from the shared keyboard view model.
			this.Dispose();
		}

		private void OnVmKeyboardFocusLost(object sender, EventArgs e)
		{
			ScreenMenuViewModel.EventAggregator.GetEvent<KeyboardEvent>().Publish(new CustomKeyboardEventArgs()
			{
				Sender = this,
				GotFocus =  false
			});
			if (KeyBoardViewModel != null)
			{
				KeyBoardViewModel.OnVirtualKeyboardEvent -= this.ViewModelOnOnVirtualKeyboardEvent;
            }
		}

		/// <summary>
		/// Announces the focus gain with this control as sender, then receives the view model's key
		/// presses until focus leaves.
		/// </summary>
		private void OnVmKeyboardFocus(object sender, EventArgs e)
		{
			ScreenMenuViewModel.EventAggregator.GetEvent<KeyboardEvent>().Publish(new CustomKeyboardEventArgs()
			{
				Sender = this,
				GotFocus = true
			});
			if (KeyBoardViewModel != null)
			{
				KeyBoardViewModel.OnVirtualKeyboardEvent += this.ViewModelOnOnVirtualKeyboardEvent;
            }
		}

		/// <summary>
		/// Non-command keys become text from GetValue and enter the box as a TextInput event, the
		/// path a physical key's characters take. Command keys are mapped through KeyHelper.
		/// Backspace, Left and Right are simulated as a KeyDown/KeyUp pair and return, Exit
		/// detaches and returns, and an unmapped special key throws.
		/// </summary>
		private void ViewModelOnOnVirtualKeyboardEvent(object sender, IVirtualKeyboardEvent virtualkeyboardevent)
		{
			string key = string.Empty;
			if (!virtualkeyboardevent.IsCommandKey)
			{
				key = virtualkeyboardevent.GetValue();
			}
			else
			{
				ESpecialKey specialKey = KeyHelper.GetSpecialKey(virtualkeyboardevent);
				// Synthetic KeyEventArgs need the box's presentation source. It is null when the
				// box is not in a shown visual tree, and then no key events are raised.
				PresentationSource source = PresentationSource.FromVisual(_passwordBox);
				switch (specialKey)
				{
					// Capslock and Shift raise nothing here and break to the text-input raise
					// below, with key still empty.
					case ESpecialKey.Capslock:
					case ESpecialKey.Shift:
						break;
					case ESpecialKey.Enter:
                        if (source != null)
                        {
                            // KeyDown is raised before KeyUp with timestamp 0, so handlers on the
                            // box see a complete Enter press. The break then also reaches the
                            // empty text-input raise.
                            _passwordBox.RaiseEvent(
                                new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0, Key.Enter)
                                {
                                    RoutedEvent = Keyboard.KeyDownEvent
                                });
                            _passwordBox.RaiseEvent(
                                new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0, Key.Enter)
                                {
                                    RoutedEvent = Keyboard.KeyUpEvent
                                });
                        }
						break;
					// Detaches from KeyBoardViewModel, the model it was attached to.
					case ESpecialKey.Exit:
						ScreenMenuViewModel.EventAggregator.GetEvent<KeyboardEvent>().Publish(new CustomKeyboardEventArgs()
						{
							Sender = this,
							GotFocus = false
						});
						KeyBoardViewModel.OnVirtualKeyboardEvent -= ViewModelOnOnVirtualKeyboardEvent;
						return;
					case ESpecialKey.Backspace:
					    if (source != null)
					    {
					        _passwordBox.RaiseEvent(
					            new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0, Key.Back)
					            {
					                RoutedEvent = Keyboard.KeyDownEvent
					            });
					        _passwordBox.RaiseEvent(
					            new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0, Key.Back)
					            {
					                RoutedEvent = Keyboard.KeyUpEvent
					            });
					    }
					    return;

					case ESpecialKey.Left:
					    if (source != null)
					    {
					        _passwordBox.RaiseEvent(
					            new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0, Key.Left)
					            {
					                RoutedEvent = Keyboard.KeyDownEvent
					            });
					        _passwordBox.RaiseEvent(
					            new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0, Key.Left)
					            {
					                RoutedEvent = Keyboard.KeyUpEvent
					            });
					    }
					    return;
					case ESpecialKey.Right:
					    if (source != null)
					    {
					        _passwordBox.RaiseEvent(
					            new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0, Key.Right)
					            {
					                RoutedEvent = Keyboard.KeyDownEvent
					            });
					        _passwordBox.RaiseEvent(
					            new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, source, 0, Key.Right)
					            {
					                RoutedEvent = Keyboard.KeyUpEvent
					            });
					    }
					    return;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}



			// Reached for printable keys and for the Capslock, Shift and Enter cases. The
			// composition targets the box and carries key, which stays empty for those command
			// keys.
			_passwordBox.RaiseEvent(
				new TextCompositionEventArgs(InputManager.Current.PrimaryKeyboardDevice,
					new TextComposition(InputManager.Current, _passwordBox, key))
				{
					RoutedEvent = TextCompositionManager.TextInputEvent
				});
		}
		private void OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			// Copies the box's SecurePassword into the Dymbrary attached property on the same box
			// after every change, so that value follows typed text and Backspace alike.
			var passwordBox = sender as PasswordBox;
			if(passwordBox != null)
                Dymbrary.AttachedProperties.PasswordBoxAttachedProperties.SetEncryptedPassword(passwordBox, passwordBox.SecurePassword);
		}

		/// <summary>
		/// Clears the inner box. ScreenMenu calls this when its view model asks for a reset and
		/// when the password panel opens.
		/// </summary>
		public void ResetPassword()
		{
			if (_passwordBox != null)
			{
				_passwordBox.Password = "";
			}
		}

		/// <summary>
		/// Acts only when called on the control's dispatcher thread; from any other thread it
		/// returns without doing anything. It publishes a focus-lost event and detaches from the
		/// static ScreenMenu keyboard view model rather than from KeyBoardViewModel.
		/// </summary>
		public void Dispose()
		{
			if (this.Dispatcher.CheckAccess())
			{
				this.Dispatcher.Invoke((Action) (() =>
				{
					ScreenMenuViewModel.EventAggregator.GetEvent<KeyboardEvent>().Publish(new CustomKeyboardEventArgs()
					{
						Sender = this,
						GotFocus = false
					});
					var virtualKeyBoardViewModel = ScreenMenu.VirtualKeyBoardViewModel;
					if (virtualKeyBoardViewModel != null)
						virtualKeyBoardViewModel.OnVirtualKeyboardEvent -= ViewModelOnOnVirtualKeyboardEvent;
				}));
			}
		}
	}
}
