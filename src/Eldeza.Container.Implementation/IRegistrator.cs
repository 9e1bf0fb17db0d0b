using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Container.Implementation;

/// <summary>
/// Writes registrations into a container builder.
/// </summary>
internal interface IRegistrator
{
    void Register(IRegistrationBuilderFactory registrationBuilderFactory, ConstantList<IRegistration> registrations);
}
