/*
 * WPF control for one zodiac sign button whose look comes from a default style keyed on its own
 * type. It exposes three dependency properties for templates and bindings: the sign's path
 * geometry (null by default), which sign it shows (Aries by default) and its status (Normal by
 * default).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Dymbrary.Utils;
using Bellabex.Modules.Horoscope.Model;

namespace Bellabex.Modules.Horoscope.View
{
    public class ZodiacBtn : Control
    {
        public static readonly DependencyProperty ZodiacSignPathGeometryProperty = DependencyProperty.Register("ZodiacSignPathGeometry", typeof(StreamGeometry), typeof(ZodiacBtn), new PropertyMetadata(null));

        public StreamGeometry ZodiacSignPathGeometry
        {
            get { return (StreamGeometry)GetValue(ZodiacSignPathGeometryProperty); }
            set { SetValue(ZodiacSignPathGeometryProperty, value); }
        }

        public static readonly DependencyProperty EZodiacSignProperty = DependencyProperty.Register("EZodiacSign", typeof(EZodiacSign), typeof(ZodiacBtn), new PropertyMetadata(EZodiacSign.Aries));

        public EZodiacSign EZodiacSign
        {
            get { return (EZodiacSign)GetValue(EZodiacSignProperty); }
            set { SetValue(EZodiacSignProperty, value); }
        }

        public static readonly DependencyProperty SignStatusProperty = DependencyProperty.Register("SignStatus", typeof(ESignStatus), typeof(ZodiacBtn), new PropertyMetadata(ESignStatus.Normal));

        public ESignStatus SignStatus
        {
            get { return (ESignStatus)GetValue(SignStatusProperty); }
            set { SetValue(SignStatusProperty, value); }
        }

        /// <summary>
        /// Without this override the control would take the Control base style instead of a
        /// ZodiacBtn style from the theme.
        /// </summary>
        static ZodiacBtn()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZodiacBtn), new FrameworkPropertyMetadata(typeof(ZodiacBtn)));
        }
    }
}
