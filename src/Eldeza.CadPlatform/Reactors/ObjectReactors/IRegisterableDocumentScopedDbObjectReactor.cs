using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
    /// <summary>
    /// A registered object reactor that follows the objects of the databases of documents
    /// attached to the project.
    /// </summary>
    public interface IRegisterableDocumentScopedDbObjectReactor<in TObservedType, TObservableObjectsProvider>
        : IRegisterableDbObjectReactor<TObservedType, TObservableObjectsProvider>
        where TObservedType : class, ICadDbObjectReadOnly
        where TObservableObjectsProvider : IDbObjectReactorObservableObjectsProvider<TObservedType>
    {
    }
}
