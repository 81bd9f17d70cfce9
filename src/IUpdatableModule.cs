using Bellabex.Modules;
using NLog;
using LogManager = NLog.LogManager;

namespace Bellabex.Modules
{
    /// <summary>
    /// A module that the host updates; the typed variant below carries the parameters.
    /// </summary>
    public interface IUpdatableModule
    {
    }

    /// <summary>
    /// Typed variant whose update call takes parameters of type T, which default when omitted.
    /// </summary>
    public interface IUpdatableModule<T> : IUpdatableModule where T : IUpdateParameters
    {
        UpdateError UpdateModule(T args = default(T));
    }
}
