using Prisarix.CadInterop.Reactors.DatabaseReactors;

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

/// <summary>
/// The database reactor that hands each object appended to a database to the reactor managers.
/// </summary>
internal interface IObjectReactorSubscriptionApplier : IDatabaseReactor
{
}
