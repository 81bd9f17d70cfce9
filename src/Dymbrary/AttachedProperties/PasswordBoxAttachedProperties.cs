using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace Dymbrary.AttachedProperties
{
    /// <summary>
    /// EncryptedPassword: a PasswordBox's password as a SecureString, for bindings (PasswordBox.SecurePassword
    /// cannot be bound). The owner of the box sets it on each PasswordChanged, and a binding (two-way by
    /// default) carries it to its source.
    /// </summary>
    public static class PasswordBoxAttachedProperties
    {
        public static readonly DependencyProperty EncryptedPasswordProperty =
            DependencyProperty.RegisterAttached("EncryptedPassword", typeof(SecureString),
                typeof(PasswordBoxAttachedProperties),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static SecureString GetEncryptedPassword(PasswordBox passwordBox)
        {
            return (SecureString)passwordBox.GetValue(EncryptedPasswordProperty);
        }

        public static void SetEncryptedPassword(PasswordBox passwordBox, SecureString value)
        {
            passwordBox.SetValue(EncryptedPasswordProperty, value);
        }
    }
}
