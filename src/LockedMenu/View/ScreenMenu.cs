/*
 * Hosts the locked menu screen: a templated control that wires its password box, an on-screen
 * keyboard and a dismiss rectangle to a ScreenMenuViewModel found in DataContext. One keyboard
 * view model, created once for the whole type, is given to the keyboard view and serves as the
 * default for PasswordBoxKeyboard. When the current menu's PasswordVisible turns true, the
 * password box is cleared and focused and the keyboard is shown. Tapping or clicking the rectangle
 * hides the password panel, the menu and the keyboard.
 */
using Dymbrary.UiElements.Buttons;
using Dymbrary.VirtualKeyboard.View;
using Dymbrary.VirtualKeyboard.ViewModel;
using Bellabex.Modules.LockedMenu.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Bellabex.Modules.LockedMenu.View
{
	public class ScreenMenu : Control
	{
		/// <summary>
		/// Static and shared across all instances. PasswordBoxKeyboard reads it as its default view
		/// model and again when disposing.
		/// </summary>
		public static VirtualKeyBoardViewModel VirtualKeyBoardViewModel;
		private PasswordBoxKeyboard _passwordBox;
		private VirtualKeyboardView _keyboardView;
		private ExitBtn _exitBtn;
		private Border _passwordCanvas;
		private Rectangle _rectangle;

		static ScreenMenu()
		{
			VirtualKeyBoardViewModel = new VirtualKeyBoardViewModel();
			DefaultStyleKeyProperty.OverrideMetadata(typeof (ScreenMenu),
				new FrameworkPropertyMetadata(typeof (ScreenMenu)));
		}

		protected ScreenMenuViewModel ViewModel
		{
			get {return DataContext as ScreenMenuViewModel;}
			set {DataContext = value;}
		}

		public VirtualKeyboardView KeyboardView { get; set; }

		public ScreenMenu()
		{
			Loaded += this.OnLoaded;
			Unloaded+=this.OnUnloaded;

			// Registers the module's string resources under the LockedMenuStrings key each time an
			// instance is built.
			Dymbrary.Localization.ResourceManagerService.RegisterManager("LockedMenuStrings", Bellabex.Modules.LockedMenu.Resources.LockedMenuStrings.ResourceManager, true);

		}

		public override void OnApplyTemplate()
		{
			// Unhooks the old rectangle first, so a re-applied template leaves no handlers on the
			// discarded part and never hooks the new one twice.
			if (_rectangle != null)
			{
				_rectangle.TouchUp -= OnRectangleOnTouchUp;
				_rectangle.MouseLeftButtonUp -= OnRectangleOnMouseLeftButtonUp;
			}
			base.OnApplyTemplate();
			_passwordBox = Template.FindName("PasswordBox", this) as PasswordBoxKeyboard;
			_rectangle = Template.FindName("Rectangle", this) as Rectangle;
			_keyboardView = Template.FindName("KeyboardView", this) as VirtualKeyboardView;
			_passwordCanvas = Template.FindName("PasswordCanvas", this) as Border;
			if (_keyboardView != null)
			{
				_keyboardView.DataContext = VirtualKeyBoardViewModel;
				KeyboardView = _keyboardView;
			}
			if (_rectangle != null)
			{
				_rectangle.TouchUp += OnRectangleOnTouchUp;
				_rectangle.MouseLeftButtonUp += OnRectangleOnMouseLeftButtonUp;
			}
		}

		private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
		{
			if (ViewModel != null)
			{
				ViewModel.ResetPassword -= this.ViewModelOnResetPassword;
				if (ViewModel.CurrentMenuViewModel != null)
					ViewModel.CurrentMenuViewModel.PropertyChanged -= this.CurrentMenuViewModelOnPropertyChanged;
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			if (ViewModel != null)
			{
				// Each load starts with the menu and keyboard hidden. Without a current menu view
				// model, the control collapses and skips the PropertyChanged hook, though
				// ResetPassword stays hooked until unload.
				ViewModel.MenuVisibility = false;
				ViewModel.IsKeyboardVisible = false;
				ViewModel.ResetPassword += this.ViewModelOnResetPassword;
				if (ViewModel.CurrentMenuViewModel == null)
				{
					this.Visibility = Visibility.Collapsed;
					return;
				}
				ViewModel.CurrentMenuViewModel.PropertyChanged += this.CurrentMenuViewModelOnPropertyChanged;
			}
		}

		/// <summary>
		/// Mouse and touch lift on the rectangle dismiss in the same way. Both handlers expect
		/// ViewModel and its CurrentMenuViewModel to be set.
		/// </summary>
		private void OnRectangleOnMouseLeftButtonUp(object s, MouseButtonEventArgs args)
		{
			ViewModel.CurrentMenuViewModel.PasswordVisible = false;
			ViewModel.MenuVisibility = false;
			ViewModel.IsKeyboardVisible = false;
		}

		private void OnRectangleOnTouchUp(object s, TouchEventArgs args)
		{
			ViewModel.CurrentMenuViewModel.PasswordVisible = false;
			ViewModel.MenuVisibility = false;
			ViewModel.IsKeyboardVisible = false;
		}

		private void ViewModelOnResetPassword(object sender, EventArgs eventArgs)
		{
			if (_passwordBox != null)
			{
				_passwordBox.ResetPassword();
			}
		}

		/// <summary>
		/// Reacts only to PasswordVisible becoming true; hiding the panel needs no work here.
		/// PasswordBoxKeyboard defers the focus, so it lands after the panel is shown.
		/// </summary>
		private void CurrentMenuViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.PropertyName == "PasswordVisible" && ViewModel.CurrentMenuViewModel.PasswordVisible)
			{
                if (_passwordBox != null)
                {
					_passwordBox.ResetPassword();
					_passwordBox.Focus();
				}
				if (ViewModel != null)
				{
					ViewModel.IsKeyboardVisible = true;
				}
			}
		}
	}
}
