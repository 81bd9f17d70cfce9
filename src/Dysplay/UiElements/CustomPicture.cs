/*
 * Adds a string dependency property, CustomSource, defaulting to null, to Picture, so a source
 * path can be set by binding or style alongside the base control's own properties.
 */
using Dymbrary.View;
using System.Windows;

namespace Bellabex.Modules.Dysplay.UiElements
{
    public class CustomPicture : Picture
    {
        public static readonly DependencyProperty CustomSourceProperty =
            DependencyProperty.Register("CustomSource", typeof(string), typeof(CustomPicture), new PropertyMetadata(null));

        public string CustomSource
        {
            get { return (string)GetValue(CustomSourceProperty); }
            set { SetValue(CustomSourceProperty, value); }
        }



    }
}
