using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace Dymbrary.Converters.Async
{
    /// <summary>
    /// Multi-binding converter for properties built on demand: bound to the view model (first value)
    /// and to its property (second value, named by the parameter). While the property is unset it
    /// asks the view model, on a worker thread, to build it; the view model then raises the
    /// property's change, and the binding shows the value. A property still unset when that change
    /// comes (a missing image) was asked for once: it shows nothing, and it is not asked for again.
    /// </summary>
    public class InstantiatePropertyConverter : IMultiValueConverter
    {
        private readonly ConditionalWeakTable<object, HashSet<string>> _asked = new ConditionalWeakTable<object, HashSet<string>>();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var target = values[0] as IInstantiateProperty;
            if (target == null)
                return values[1];
            var asked = _asked.GetOrCreateValue(target);
            if (values[1] != DependencyProperty.UnsetValue)
            {
                asked.Remove((string)parameter);
                return values[1];
            }
            if (asked.Remove((string)parameter))
                return null;
            asked.Add((string)parameter);
            var context = SynchronizationContext.Current;
            Task.Run(() => target.InstantiateProperty((string)parameter, culture, context));
            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
