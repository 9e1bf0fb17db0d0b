/*
 * At application lifetime, registers one ConcurrentFamilyFacadeTypesProvider as a ready-made
 * instance. It is built from the types the scanner finds marked with PredefinedFamilyAttribute and
 * with CustomFamilyFacadeAttribute.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[CustomRegistrator]
internal sealed class FamilyFacadeTypesProviderRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
   public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
   {
      Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

      // Both type lists are materialized once here, so the provider receives fixed collections
      // instead of lazy scans.
      var predefinedFamilyTypes = typesProvider.TypesWithAttribute<PredefinedFamilyAttribute>().ToConstantList();

      var customTypes = typesProvider.TypesWithAttribute<CustomFamilyFacadeAttribute>().ToConstantList();

      // The instance is created now, so every later resolution sees the type lists captured at
      // this point.
      return new IRegistration<IApplicationLifetimeTag>[]
      {
         new InstanceRegistration<IApplicationLifetimeTag>(
            new ConcurrentFamilyFacadeTypesProvider(predefinedFamilyTypes, customTypes)),
      };
   }
}
