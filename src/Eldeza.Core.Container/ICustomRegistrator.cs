/*
 * Lets an implementer produce registrations for one lifetime tag from the scanned types. The out
 * variance lets a registrator for a derived tag be used where a base tag is expected.
 */
using System.Collections.Generic;
using Eldeza.Container;

namespace Eldeza.Core.Container
{
    public interface ICustomRegistrator<out TLifetimeTag> where TLifetimeTag : ILifetimeTag
    {
        IReadOnlyList<IRegistration<TLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider);
    }
}
