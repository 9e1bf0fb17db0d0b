/*
 * Document-scoped form of the db-object reactor manager. It ties the base manager to reactors that
 * implement the document-scoped reactor interface. It adds nothing except argument null checks.
 * DbObjectReactorRegistrator selects this type for reactors that implement only
 * IRegisterableDocumentScopedDbObjectReactor.
 */
using Eldeza.CadPlatform.Reactors.ObjectReactors;
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

internal sealed class ConcurrentDocumentScopedCadDbObjectReactorManager<TObservedObject,
    TObservableObjectsProvider> : ConcurrentCadDbObjectReactorManager<TObservedObject, TObservableObjectsProvider>,
    IConcurrentDocumentScopedDbObjectReactorManager
    where TObservedObject : class, ICadDbObjectReadOnly
    where TObservableObjectsProvider : IDbObjectReactorObservableObjectsProvider<TObservedObject>
{
    public ConcurrentDocumentScopedCadDbObjectReactorManager(
        IConcurrentCadEnvironmentFactory cadEnvironmentFactory,
        IReadOnlyList<IRegisterableDocumentScopedDbObjectReactor<TObservedObject, TObservableObjectsProvider>>
            objectReactors,
        TObservableObjectsProvider observableObjectsProvider) : base(cadEnvironmentFactory, objectReactors,
        observableObjectsProvider)
    {
        // These checks run after the base constructor has already been given the same arguments.
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory);
        Guard.ThrowIf.Argument.IsNull(objectReactors);
        Guard.ThrowIf.Argument.IsNull(observableObjectsProvider);
    }
}
