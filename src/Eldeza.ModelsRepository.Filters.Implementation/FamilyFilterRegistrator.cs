/*
 * Registers each type marked with FamilyFilterAttribute as a per-request registration in the
 * project lifetime scope, after checking it against IFamilyFilter. Family filters are therefore
 * picked up by the attribute alone.
 */
using System.Collections.Generic;

using Eldeza.Container;
using Eldeza.ModelsRepository.Filters.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using System.Linq;

namespace Eldeza.ModelsRepository.Filters.Implementation
{
  [CustomRegistrator]
  public sealed class FamilyFilterRegistrator : ICustomRegistrator<IProjectLifetimeTag>
  {
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
      Guard.ThrowIf.Argument.IsNull(typesProvider);

      // ToList builds the returned list with one registration per marked type.
      return typesProvider.TypesWithAttribute<FamilyFilterAttribute>()
        .ThrowIfNotAssignableTo<IFamilyFilter>()
        .Select(t => new PerRequestRegistration<IProjectLifetimeTag>(t))
        .ToList();
    }
  }
}
