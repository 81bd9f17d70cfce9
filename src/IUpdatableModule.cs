using Bellabex.Modules;
using NLog;
using LogManager = NLog.LogManager;

namespace Bellabex.Modules
{
    /// <summary>
    /// Typed variant whose update call takes parameters of type T, which default when omitted.
    /// </summary>
    public interface IUpdatableModule<T> : IUpdatableModule where T : IUpdateParameters
    {
        UpdateError UpdateModule(T args = default(T));
    }
}
