/*
 * Hosts an embedded Chromium browser with a touch-driven URL bar, navigation buttons, link buttons
 * and an on-screen virtual keyboard that slides up from below the view. The view model is injected
 * through MEF and used as the DataContext, and the DataContextChanged and Loaded handlers both
 * copy its start URL and queue navigation for when the browser becomes visible. Browser events
 * arrive on other threads and are marshalled to the UI dispatcher, where they update the view
 * model, the back and forward buttons, link highlighting and keyboard visibility. Keys from the
 * virtual keyboard go to the URL TextBox while the view model says the URL is focused, and to the
 * browser otherwise.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NLog;
using Xilium.CefGlue.WPF;
using Dymbrary.VirtualKeyboard;
using Dymbrary.VirtualKeyboard.Event;
using Dymbrary.VirtualKeyboard.View;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Threading;

namespace Bellabex.Modules.Webbrowser
{
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class WebbrowserView : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by OnSplitScreenTouchDown when the duo button is touched.
        /// </summary>
        public event EventHandler<EventArgs> SplitScreenTouchDown;
        /// <summary>
        /// One second, the length of the keyboard's slide-in animation.
        /// </summary>
        private static readonly Duration TranslateAnimationDuration = new Duration(new TimeSpan(0, 0, 0, 1));
        /// <summary>
        /// Ease-out back easing with a small amplitude, so the sliding keyboard overshoots slightly
        /// before it settles.
        /// </summary>
        private static readonly EasingFunctionBase EasingFunction = new BackEase { Amplitude = .2, EasingMode = EasingMode.EaseOut };

        /// <summary>
        /// Slide-in animation for the keyboard, built once in InitializeKeyboard and started by
        /// ShowKeyboard.
        /// </summary>
        private Storyboard _showStoryboard;
        /// <summary>
        /// Set once the URL touch handlers are attached, so OnDataContextChanged and OnLoaded do
        /// not both attach them.
        /// </summary>
        private bool _textBlockBound;

        [Import]
        public WebbrowserViewModel ViewModel
        {
            // Null when the DataContext is not a WebbrowserViewModel.
            get { return DataContext as WebbrowserViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Copied from the view model on DataContext change and on load; GoHome navigates back to
        /// it.
        /// </summary>
        public string StartUrl { get; set; }

        /// <summary>
        /// Distance in pixels the keyboard travels when it slides in; it is parked this far below
        /// its final spot. The show animation reads it once during construction, so a later change
        /// only affects SetKeyboardPosition and the end-of-animation snap.
        /// </summary>
        public double KeyboardTranslationRange { get; set; }
        /// <summary>
        /// Gap in pixels between the shown keyboard's bottom edge and the canvas bottom.
        /// </summary>
        public double KeyboardBottomMargin { get; set; }

        public VirtualKeyboardView VirtualKeyboard { get; set; }

        public virtual void OnSplitScreenTouchDown()
        {
            EventHandler<EventArgs> handler = SplitScreenTouchDown;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Defaults are set before InitializeKeyboard, which reads KeyboardTranslationRange to
        /// build the animation.
        /// </summary>
        public WebbrowserView()
        {
            KeyboardBottomMargin = 20;
            KeyboardTranslationRange = 500;
            InitializeComponent();

            // In the designer no event handlers are attached, and InitializeKeyboard also returns
            // early, so VirtualKeyboard stays null.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Loaded += OnLoaded;
                DataContextChanged += OnDataContextChanged;
                SizeChanged += OnSizeChanged;

                Browser.FocusedNodeChanged += BrowserOnFocusedNodeChanged;
                Browser.LoadingStateChange += BrowserOnLoadingStateChange;
                Browser.PropertyChanged += BrowserOnPropertyChanged;
            }

            InitializeKeyboard();
        }

        /// <summary>
        /// Runs each time the view model is assigned: it initialises it, listens for URL requests,
        /// copies the start URL and attaches the URL touch handlers if editing is allowed.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ViewModel.Initialize();
            ViewModel.UrlRequest += (s, arg) =>
            {
                // The requested URL is carried in the sender argument, not in the event args.
                if (s != null)
                    GoToUrl((string)s);
            };


            Browser.StartUrl = StartUrl = ViewModel.StartUrl;
            // Navigation waits until the browser is visible and then is queued at ContextIdle,
            // after pending layout and rendering work.
            Browser.IsVisibleChanged += delegate(object o, DependencyPropertyChangedEventArgs args)
            {
                if (Browser.IsVisible)
                {
                    var browser = Browser;
                    if (browser != null)
                    {
                        browser.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                            new Action(() =>
                            {
                                if (StartUrl != null)
                                {
                                    try
                                    {
                                        browser.NavigateTo(StartUrl);
                                    }
                                    catch (Exception f)
                                    {
                                         // Navigation failures here are logged and do not
                                         // propagate to the dispatcher.
                                         LogManager.GetCurrentClassLogger().Error("Erreur OnDataContextChanged WebrbowserView. Impossible d'accéder à une url avec 'Browser.NavigateTo(StartUrl)' Exception "+ f); 
                                               
                                    }
                                    
                                }
                            }));
                    }
                }
            };

            // Touching the URL text or text box enters edit mode only when the view model allows
            // URL editing.
            if (ViewModel.IsUrlEditable && !_textBlockBound)
            {
                TextBlock1.TouchUp += TextBlockTouchDown;
                TextBox.TouchUp += TextBlockTouchDown;
                _textBlockBound = true;
            }
        }

        /// <summary>
        /// Repeats the DataContext setup on load, but this visibility handler navigates without
        /// catching exceptions.
        /// </summary>
        private void OnLoaded(object s, RoutedEventArgs e)
        {
            ViewModel.Initialize();

            Browser.StartUrl = StartUrl = ViewModel.StartUrl;
            Browser.IsVisibleChanged += delegate(object o, DependencyPropertyChangedEventArgs args)
            {
                if (Browser.IsVisible)
                {
                    var browser = Browser;
                    if (browser != null)
                        browser.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                            new Action(() => browser.NavigateTo(StartUrl)));
                }
            };

            if (ViewModel.IsUrlEditable && !_textBlockBound)
            {
                TextBlock1.TouchUp += TextBlockTouchDown;
                TextBox.TouchUp += TextBlockTouchDown;
                _textBlockBound = true;
            }

            // On register a dispose callback in order to cleaning the browser when the view is closed
            Window window = Window.GetWindow(this);
            // Disposing on window Closing releases the browser when its host window shuts down.
            if (window != null)
            {
                window.Closing += (s1, e1) =>
                {
                    Dispose();
                };
            }

            // The canvas has a real size only after load, so the keyboard is placed here and again
            // on every resize.
            SetKeyboardPosition();
        }

        /// <summary>
        /// Hides the keyboard first, so a pending URL edit does not leave it on screen over the new
        /// page.
        /// </summary>
        public void GoToUrl(string url)
        {
            HideKeyboard();
            Browser.NavigateTo(url);
        }

        /// <summary>
        /// Parks the keyboard centred horizontally and KeyboardTranslationRange below its shown
        /// position; the translate transform then lifts it into view.
        /// </summary>
        private void SetKeyboardPosition()
        {
            // Before layout the canvas height is 0 and no position can be computed.
            if (KeyboardCanvas.ActualHeight == 0)
                return;

            // Example: canvas height 800, keyboard height 300, margin 20, range 500 gives top 980,
            // off screen; lifted by 500 it sits at 480, so its bottom is 20 above the canvas
            // bottom.
            Canvas.SetTop(VirtualKeyboard, KeyboardCanvas.ActualHeight - VirtualKeyboard.Height - KeyboardBottomMargin + KeyboardTranslationRange);
            // Example: canvas width 1000 and keyboard width 600 give left 200.
            Canvas.SetLeft(VirtualKeyboard, KeyboardCanvas.ActualWidth / 2 - VirtualKeyboard.Width / 2);

            // A keyboard that is already shown stays lifted after a resize, with any horizontal
            // offset cleared.
            if (VirtualKeyboard.IsVisible)
            {
                // Child 1 is the TranslateTransform added in InitializeKeyboard; child 0 is the
                // rotation.
                var transformGroup = (TransformGroup)VirtualKeyboard.RenderTransform;
                ((TranslateTransform)transformGroup.Children[1]).Y = -KeyboardTranslationRange;
                ((TranslateTransform)transformGroup.Children[1]).X = 0;
            }
        }

        /// <summary>
        /// Mirrors browser property changes into the view model on the UI thread.
        /// </summary>
        private void BrowserOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A zoom level other than 1 marks the page as zoomed, which drives the reset-zoom UI
            // through the view model.
            if (propertyChangedEventArgs.PropertyName == "ZoomLevel")
                Dispatcher.Invoke(new Action(() => ViewModel.IsZoomed = Browser.ZoomLevel != 1));

            if (propertyChangedEventArgs.PropertyName == "HtmlTitle")
                Dispatcher.Invoke(new Action(() => ViewModel.HtmlTitle = Browser.HtmlTitle));

            if (propertyChangedEventArgs.PropertyName == "FavIconUrl")
                Dispatcher.Invoke(new Action(() => ViewModel.FavIconUrl = Browser.FavIconUrl));

            // This runs for every property change, not only the three names above, and updates
            // both the current address and the links' state on the UI thread.
            if (!Dispatcher.CheckAccess())
                Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                    new Action(() => { ViewModel.CurrentUrl = Browser.currentUrl; UpdateLinksState(Browser.currentUrl); }));
            else
            {
                // On the UI thread, both updates run directly.
                Dispatcher.Invoke(new Action(() => ViewModel.CurrentUrl = Browser.currentUrl));
                UpdateLinksState(Browser.currentUrl);
            }
        }

        /// <summary>
        /// Posted to the UI thread because the browser raises this event from elsewhere; the button
        /// states come straight from the event args.
        /// </summary>
        private void BrowserOnLoadingStateChange(object sender, LoadingStateChangeEventArgs loadingStateChangeEventArgs)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                BackBrowserButton.IsEnabled = loadingStateChangeEventArgs.CanGoBack;
                ForwardBrowserButton.IsEnabled = loadingStateChangeEventArgs.CanGoForward;

                // Already on the UI thread here, so this Invoke runs at once.
                Dispatcher.Invoke(new Action(() =>
                {
                    ViewModel.IsLoading = loadingStateChangeEventArgs.IsLoading;
                    ViewModel.CurrentUrl = Browser.currentUrl;
                }));

                // A new load leaves URL edit mode and hides the keyboard.
                if (loadingStateChangeEventArgs.IsLoading)
                    TextBoxLostFocus();

            }));
        }

        public void GoHome()
        {
            HideKeyboard();
            // Uses the start URL copied from the view model, not a separate home setting.
            Browser.NavigateTo(StartUrl);
        }

        public void GoBack()
        {
            HideKeyboard();
            // The CanGoBack check makes touching Back without history do nothing beyond hiding the
            // keyboard.
            if (Browser.CanGoBack())
                Browser.GoBack();
        }

        public void GoForward()
        {
            HideKeyboard();
            if (Browser.CanGoForward())
                Browser.GoForward();
        }

        public void Refresh()
        {
            HideKeyboard();
            Browser.Refresh();
        }

        public void ResetZoom()
        {
            // A level of 1 also clears IsZoomed through BrowserOnPropertyChanged.
            Browser.ZoomLevel = 1;
        }

        /// <summary>
        /// Keeps the keyboard placement and the bar-hiding animations in step with the new height.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs args)
        {
            SetKeyboardPosition();

            // Each block replaces the first key frame value of one storyboard with the new height
            // minus the top bar height, e.g. 1080 minus 60 gives 1020. The child indices depend on
            // the order of animations declared in the XAML resources.
            var storyboard = Resources["StoryBoardHideBottomBar"] as Storyboard;
            if (storyboard != null)
            {
                // This storyboard's height animation is its fifth child.
                var doubleAnimationUsingKeyFrames = storyboard.Children[4] as DoubleAnimationUsingKeyFrames;
                if (doubleAnimationUsingKeyFrames != null)
                {
                    var easingDoubleKeyFrame =
                        doubleAnimationUsingKeyFrames.KeyFrames[0] as EasingDoubleKeyFrame;
                    if (easingDoubleKeyFrame != null)
                        easingDoubleKeyFrame.Value = args.NewSize.Height - BrowserTopBar.Height;
                }
            }

            var bottomBar2BottomBarHiddenStoryboard =
                Resources["BottomBarToBottomBarHiddenStoryboard"] as Storyboard;
            if (bottomBar2BottomBarHiddenStoryboard != null)
            {
                var doubleAnimationUsingKeyFrames =
                    bottomBar2BottomBarHiddenStoryboard.Children[0] as DoubleAnimationUsingKeyFrames;
                if (doubleAnimationUsingKeyFrames != null)
                {
                    var easingDoubleKeyFrame =
                        doubleAnimationUsingKeyFrames.KeyFrames[0] as EasingDoubleKeyFrame;
                    if (easingDoubleKeyFrame != null)
                        easingDoubleKeyFrame.Value = args.NewSize.Height - BrowserTopBar.Height;
                }
            }

            var topBarHiddenStoryboard =
                Resources["TopBarHiddenStoryboard"] as Storyboard;
            if (topBarHiddenStoryboard != null)
            {
                var doubleAnimationUsingKeyFrames =
                    topBarHiddenStoryboard.Children[0] as DoubleAnimationUsingKeyFrames;
                if (doubleAnimationUsingKeyFrames != null)
                {
                    var easingDoubleKeyFrame =
                        doubleAnimationUsingKeyFrames.KeyFrames[0] as EasingDoubleKeyFrame;
                    if (easingDoubleKeyFrame != null)
                        easingDoubleKeyFrame.Value = args.NewSize.Height - BrowserTopBar.Height;
                }
            }

            var topBar2TopBarHiddenStoryboard =
                Resources["TopBarToTopbarHiddenStoryboard"] as Storyboard;
            if (topBar2TopBarHiddenStoryboard != null)
            {
                var doubleAnimationUsingKeyFrames =
                    topBar2TopBarHiddenStoryboard.Children[0] as DoubleAnimationUsingKeyFrames;
                if (doubleAnimationUsingKeyFrames != null)
                {
                    var easingDoubleKeyFrame =
                        doubleAnimationUsingKeyFrames.KeyFrames[0] as EasingDoubleKeyFrame;
                    if (easingDoubleKeyFrame != null)
                        easingDoubleKeyFrame.Value = args.NewSize.Height - BrowserTopBar.Height;
                }
            }
        }

        /// <summary>
        /// Creates the keyboard from its own assembly's MEF catalog, adds it to the canvas
        /// collapsed, and builds the slide-in storyboard.
        /// </summary>
        private void InitializeKeyboard()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            using (var container = new CompositionContainer(new AssemblyCatalog(typeof(VirtualKeyboardView).Assembly)))
            {
                VirtualKeyboard = container.GetExportedValue<VirtualKeyboardView>();
            }

            // The keyboard can be dragged by touch; HideKeyboard later clears any X offset left by
            // dragging.
            VirtualKeyboard.ViewModel.IsManipulable = true;
            VirtualKeyboard.IsManipulationEnabled = true;

            KeyboardCanvas.Children.Add(VirtualKeyboard);
            VirtualKeyboard.ViewModel.OnVirtualKeyboardEvent += ViewModelOnOnVirtualKeyboardEvent;
            VirtualKeyboard.Visibility = Visibility.Collapsed;

            // The order matters: other code casts Children[1] to TranslateTransform.
            var transformGroup = new TransformGroup();
            transformGroup.Children.Add(new RotateTransform());
            transformGroup.Children.Add(new TranslateTransform());
            VirtualKeyboard.RenderTransform = transformGroup;

            // keyboard anim
            _showStoryboard = new Storyboard();
            // FillBehavior.Stop releases the property when the animation ends, so the Completed
            // handler below has to set the final offset itself.
            var translateAnimationY = new DoubleAnimation
            {
                EasingFunction = EasingFunction,
                Duration = TranslateAnimationDuration,
                From = 0,
                To = -KeyboardTranslationRange,
                FillBehavior = FillBehavior.Stop
            };
            Storyboard.SetTarget(translateAnimationY, VirtualKeyboard);
            Storyboard.SetTargetProperty(translateAnimationY,
                new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(TranslateTransform.Y)"));
            _showStoryboard.Children.Add(translateAnimationY);
            // Fixes the resting offset at -KeyboardTranslationRange; without this the keyboard
            // would drop back to its parked, off-screen position.
            _showStoryboard.Completed += (d, e) =>
            {
                var group = (TransformGroup)VirtualKeyboard.RenderTransform;
                ((TranslateTransform)group.Children[1]).Y = -KeyboardTranslationRange;
            };
        }

        /// <summary>
        /// Turns a virtual key press into input for the URL TextBox or the browser, picked by
        /// ViewModel.IsUrlFocused.
        /// </summary>
        private void ViewModelOnOnVirtualKeyboardEvent(object sender, IVirtualKeyboardEvent virtualKeyboardEvent)
        {
            string value = string.Empty;
            if (!virtualKeyboardEvent.IsCommandKey)
            {
                // Character keys carry their text, which is sent at the end of the method.
                value = virtualKeyboardEvent.GetValue();
            }
            else
            {
                var keyType = KeyHelper.GetSpecialKey(virtualKeyboardEvent);

                switch (keyType)
                {
                    // Previous and Next break out with value still empty, so an empty text
                    // composition is sent below.
                    case ESpecialKey.Previous:
                        break;
                    case ESpecialKey.Next:
                        break;
                    case ESpecialKey.Ent:
                        {
                            // In the URL box, Enter is raised as a KeyDown and KeyUp pair, so the
                            // text box's own key handling sees a real Return; value stays empty.
                            if (ViewModel.IsUrlFocused)
                            {
                                // simulate ENTER in the textbox
                                TextBox.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                                        PresentationSource.FromVisual(Browser), 0, Key.Return)
                                { RoutedEvent = Keyboard.KeyDownEvent });
                                TextBox.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                                        PresentationSource.FromVisual(Browser), 0, Key.Return)
                                { RoutedEvent = Keyboard.KeyUpEvent });
                            }
                            else
                            {
                                // send ENTER to the browser
                                value = "\r";
                                // The carriage return is still sent to the browser below, after
                                // the keyboard is hidden.
                                HideKeyboard();
                            }

                            break;
                        }
                    case ESpecialKey.ToogleReturn:
                        HideKeyboard();
                        // Closes the keyboard and sends no text.
                        return;
                    case ESpecialKey.Backspace:
                        {
                            if (ViewModel.IsUrlFocused)
                            {
                                // simulate back space in the textbox
                                TextBox.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                                    PresentationSource.FromVisual(Browser), 0, Key.Back)
                                { RoutedEvent = Keyboard.KeyDownEvent });
                                TextBox.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                                    PresentationSource.FromVisual(Browser), 0, Key.Back)
                                { RoutedEvent = Keyboard.KeyUpEvent });
                            }
                            else
                            {
                                Browser.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                                        PresentationSource.FromVisual(Browser), 0, Key.Back) { RoutedEvent = Keyboard.KeyDownEvent });
                                Browser.RaiseEvent(new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                                        PresentationSource.FromVisual(Browser), 0, Key.Back) { RoutedEvent = Keyboard.KeyUpEvent });
                            }
                        }
                        // Backspace is fully handled by the raised key events, so the text path
                        // below is skipped.
                        return;
                    default:
                        // Any other special key throws.
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Text goes through TextInputEvent, the same routed event WPF uses for typed
            // characters.
            if (ViewModel.IsUrlFocused)
            {
                // send char to the textbox
                TextBox.RaiseEvent(
                    new TextCompositionEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                        new TextComposition(InputManager.Current, Browser, value))
                    { RoutedEvent = TextCompositionManager.TextInputEvent });
            }
            else
            {
                // send char to the browser
                Browser.RaiseEvent(
                   new TextCompositionEventArgs(InputManager.Current.PrimaryKeyboardDevice,
                        new TextComposition(InputManager.Current, Browser, value))
                   { RoutedEvent = TextCompositionManager.TextInputEvent });
            }
        }

        /// <summary>
        /// Called by the browser when focus moves between page nodes; an editable node shows the
        /// keyboard and any other node hides it.
        /// </summary>
        private void BrowserOnFocusedNodeChanged(object sender, bool isEditable)
        {
            if (!Dispatcher.CheckAccess())
            {
                // Re-runs this method on the UI thread, since keyboard visibility can only change
                // there.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    BrowserOnFocusedNodeChanged(sender, isEditable);
                }));
                return;
            }

            if (isEditable)
                ShowKeyboard();
            else
                HideKeyboard();
        }

        /// <summary>
        /// The slide-in only starts when the keyboard was hidden, so repeated focus events do not
        /// restart it.
        /// </summary>
        private void ShowKeyboard()
        {
            if (VirtualKeyboard.Visibility != Visibility.Visible)
            {
                VirtualKeyboard.Visibility = Visibility.Visible;
                _showStoryboard.Begin();
            }
        }

        /// <summary>
        /// Collapses at once, with no animation, and zeroes both offsets so the next ShowKeyboard
        /// slides up from the parked position.
        /// </summary>
        private void HideKeyboard()
        {
            VirtualKeyboard.Visibility = Visibility.Collapsed;

            // reset the render transform value
            var transformGroup = (TransformGroup)VirtualKeyboard.RenderTransform;
            ((TranslateTransform)transformGroup.Children[1]).X = ((TranslateTransform)transformGroup.Children[1]).Y = 0;
        }

        /// <summary>
        /// Called when the hosting window closes; it disposes only the browser.
        /// </summary>
        public void Dispose()
        {
            Browser.Dispose();
        }

        /// <summary>
        /// Enters URL edit mode: switches the visual state, shows the keyboard and routes keyboard
        /// input to the TextBox.
        /// </summary>
        protected void TextBlockTouchDown(object sender, TouchEventArgs e)
        {
            VisualStateManager.GoToElementState(RootLayout, "UrlEditable", true);

            ShowKeyboard();

            ViewModel.IsUrlFocused = true;
            // Puts the caret after the last character, so typed text is appended.
            TextBox.CaretIndex = TextBox.Text.Length;
            // Focus is queued at Render priority, so it happens after this touch handler has
            // returned.
            TextBox.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => TextBox.Focus()));
        }

        /// <summary>
        /// Leaves URL edit mode; called on browser touch and whenever a page starts loading.
        /// </summary>
        protected void TextBoxLostFocus()
        {
            VisualStateManager.GoToElementState(RootLayout, "UrlNotEditable", true);
            ViewModel.IsUrlFocused = false;

            HideKeyboard();
        }

        /// <summary>
        /// Return in the URL box navigates to the typed text as is.
        /// </summary>
        public void TBOnKeyDownHandler(object sender, KeyEventArgs args)
        {
            if (args.Key == Key.Return)
            {
                GoToUrl(TextBox.Text);
            }
        }

        /// <summary>
        /// Highlights the link buttons whose view model claims the current URL; when none match,
        /// every button is highlighted.
        /// </summary>
        private void UpdateLinksState(string currentUrl)
        {
            var notHighlighted = 0;
            foreach (LinkButton linkButton in ViewModel.LinkButtons)
            {
                var viewmodel = linkButton.DataContext as LinkButtonViewModel;

                // BelongTo decides the match.
                if (viewmodel.BelongTo(currentUrl))
                    VisualStateManager.GoToState(linkButton, "Highlighted", false);
                else
                {
                    VisualStateManager.GoToState(linkButton, "NotHighlighted", false);
                    notHighlighted++;
                }
            }
            // Example: three buttons, none matching, give a count of 3 and all three are
            // highlighted. With no buttons the count is 0 and the loop does nothing.
            if (notHighlighted == ViewModel.LinkButtons.Count)
            {
                foreach (LinkButton linkButton in ViewModel.LinkButtons)
                {
                    VisualStateManager.GoToState(linkButton, "Highlighted", false);
                }
            }
        }

        /// <summary>
        /// Touching the page leaves URL edit mode.
        /// </summary>
        public void BrowserTouchDown(object sender, RoutedEventArgs args)
        {
            TextBoxLostFocus();
        }


        private void ZoomResetButton_OnTouchUp(object sender, TouchEventArgs e)
        {
            ResetZoom();
        }

        private void DuoButton_OnTouchUp(object sender, TouchEventArgs e)
        {
            OnSplitScreenTouchDown();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name when no name is given.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private void RefreBrowserButton_OnTouchUp(object sender, TouchEventArgs e)
        {
            Refresh();
        }

        private void BackBrowserButton_OnTouchUp(object sender, TouchEventArgs e)
        {
            GoBack();
        }

        private void ForwardBrowserButton_OnTouchUp(object sender, TouchEventArgs e)
        {
            GoForward();
        }
    }
}
