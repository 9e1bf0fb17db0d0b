using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
    /// <summary>
    /// A registered object reactor that follows the objects of every database attached to the
    /// project.
    /// </summary>
    public interface IRegisterableDatabaseScopedDbObjectReactor<in TObservedType, TObservableObjectsProvider>
        : IRegisterableDbObjectReactor<TObservedType, TObservableObjectsProvider>
        where TObservedType : class, ICadDbObjectReadOnly
        where TObservableObjectsProvider : IDbObjectReactorObservableObjectsProvider<TObservedType>
    {
    }
}
