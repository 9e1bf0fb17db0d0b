/*
 * Decides which objects of TObservedType in a database should receive a reactor subscription.
 * IsObjectAssumingSubscription tests one object, while ForeachObjectAssumingSubscription hands
 * each matching object to a CadEnvironmentAction callback.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
    [PublicAPI]
    public interface IDbObjectReactorObservableObjectsProvider<TObservedType>
        where TObservedType : class, ICadDbObjectReadOnly
    {
        bool IsObjectAssumingSubscription(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, TObservedType objectToCheck);

        void ForeachObjectAssumingSubscription(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, CadEnvironmentAction<TObservedType> objectAssumingSubscriptionAction);
    }
}
