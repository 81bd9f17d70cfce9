using System.Globalization;
using System.Threading;

namespace Dymbrary.Converters.Async
{
    /// <summary>
    /// An object whose costly properties are built only when asked for.
    /// </summary>
    public interface IInstantiateProperty
    {
        /// <summary>
        /// Builds the value of the named property, then raises its change notification on the given context.
        /// </summary>
        void InstantiateProperty(string propertyName, CultureInfo culture, SynchronizationContext callbackExecutionContext);
    }
}
