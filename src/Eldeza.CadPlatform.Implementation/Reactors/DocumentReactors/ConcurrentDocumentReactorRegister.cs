/*
 * Ties the document-manager dispatcher to the host's application lifetime. On initialize it
 * registers the dispatcher with the host's document-manager registrator, and on deinitialize it
 * unregisters it. The same held instance is used both times, so the unregister targets exactly the
 * object that was registered.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Prisarix.CadInterop.Reactors.ApplicationReactors;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors
{
    [ApplicationLifetimeReactor]
    internal sealed class ConcurrentDocumentReactorRegister : IConcurrentApplicationLifetimeReactor
    {
        private readonly ICadDocManagerReactor _cadDocManagerReactor;

        public ConcurrentDocumentReactorRegister(ICadDocManagerReactor cadDocManagerReactor)
        {
            Guard.ThrowIf.Argument.IsNull(cadDocManagerReactor, nameof(cadDocManagerReactor));

            _cadDocManagerReactor = cadDocManagerReactor;
        }

        public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
        {
            // The cast presents the dispatcher as the interop reactor interface the registrator
            // accepts; it throws InvalidCastException if the injected object does not implement
            // it.
            extendedCadEnvironment.DocManagerReactorRegistrator
                .Registrate((IDocManagerReactor)_cadDocManagerReactor);
        }

        public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
        {
            extendedCadEnvironment.DocManagerReactorRegistrator
                .Unregistrate((IDocManagerReactor)_cadDocManagerReactor);
        }
    }
}
