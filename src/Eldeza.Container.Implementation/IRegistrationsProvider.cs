using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Container.Implementation;

/// <summary>
/// The registrations that belong to lifetimes of a tag.
/// </summary>
internal interface IRegistrationsProvider
{
    ConstantList<IRegistration> GetRegistrations<TLifetimeTag>() where TLifetimeTag : ILifetimeTag;
}
