#nullable enable

using Prisarix.CadInterop.Reactors.ApplicationReactors;

namespace Eldeza.CadPlatform.ApplicationLifetimeReactors
{
    /// <summary>
    /// Отдельный потокобезопасный слой без контракта <see cref="IApplicationReactor"/> для совместимости.
    /// Ни в коем случае, не наследоваться напрямую от <see cref="IApplicationReactor"/>, это приведет к тому,
    /// что реактор будет проинициализирован дважды в контексте основного потока KRX и в контексте другого потока.
    /// </summary>
    public interface IConcurrentApplicationLifetimeReactor
    {
        /// <summary>
        /// Gets both environments on start-up; on shutdown only the extended one is passed.
        /// </summary>
        void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment);

        void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment);
    }
}
