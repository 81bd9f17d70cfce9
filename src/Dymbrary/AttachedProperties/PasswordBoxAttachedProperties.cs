using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace Dymbrary.AttachedProperties
{
    /// <summary>
    /// EncryptedPassword: a PasswordBox's password as a SecureString, for bindings (PasswordBox.SecurePassword
    /// cannot be bound). Once a PasswordBox has a value or a binding for it, each PasswordChanged writes the
    /// new SecurePassword into it, and a binding (two-way by default) carries it to its source.
    /// </summary>
    public static class PasswordBoxAttachedProperties
    {
        public static readonly DependencyProperty EncryptedPasswordProperty =
            DependencyProperty.RegisterAttached("EncryptedPassword", typeof(SecureString),
                typeof(PasswordBoxAttachedProperties),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static PasswordBoxAttachedProperties()
        {
            EventManager.RegisterClassHandler(typeof(PasswordBox), PasswordBox.PasswordChangedEvent,
                new RoutedEventHandler(OnPasswordChanged));
        }

        public static SecureString GetEncryptedPassword(PasswordBox passwordBox)
        {
            return (SecureString)passwordBox.GetValue(EncryptedPasswordProperty);
        }

        public static void SetEncryptedPassword(PasswordBox passwordBox, SecureString value)
        {
            passwordBox.SetValue(EncryptedPasswordProperty, value);
        }

        private static void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            if (passwordBox != null && passwordBox.ReadLocalValue(EncryptedPasswordProperty) != DependencyProperty.UnsetValue)
                SetEncryptedPassword(passwordBox, passwordBox.SecurePassword);
        }
    }
}
