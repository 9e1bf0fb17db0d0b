/*
 * Gives the container one per-request registration in the data-provider lifetime for each type
 * marked with AtomicOperationSerializerAttribute, which is how OperationsSerializer receives its
 * collection of atomic serializers.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
  [CustomRegistrator]
  internal sealed class AtomicOperationSerializerRegistrator : ICustomRegistrator<IDataProviderLifetimeTag>
  {
    public IReadOnlyList<IRegistration<IDataProviderLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
      Guard.ThrowIf.Argument.IsNull(typesProvider, "typesProvider");
      var types = typesProvider.TypesWithAttribute<AtomicOperationSerializerAttribute>();

      // ToList runs the query once, so the returned list is not evaluated again on each read.
      return types.Select(type => new PerRequestRegistration<IDataProviderLifetimeTag>(type)).ToList();
    }
  }
}
