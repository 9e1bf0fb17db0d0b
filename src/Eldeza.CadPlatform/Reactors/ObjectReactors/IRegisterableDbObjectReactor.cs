using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
    /// <summary>
    /// An object reactor that the registrator registers: it names the observed type and the
    /// provider of the objects it follows.
    /// </summary>
    public interface IRegisterableDbObjectReactor<in TObservedType, TObservableObjectsProvider> : IDbObjectReactor<TObservedType>
        where TObservedType : class, ICadDbObjectReadOnly
        where TObservableObjectsProvider : IDbObjectReactorObservableObjectsProvider<TObservedType>
    {
    }
}
