/*
 * Validates a registration map for one lifetime tag; the in variance lets a validator written for
 * a base tag serve a derived tag.
 */
using Eldeza.Container;

namespace Eldeza.Core.Container.RegistrationValidation
{
    public interface IRegistrationValidator<in TLifetimeTag> where TLifetimeTag : ILifetimeTag
    {
        void Validate(IRegistrationMap registrationMap);
    }
}
