/*
 * Turns the facade types from the types provider into two description lists, both built once in
 * the constructor and only read afterwards. Predefined types become full descriptions that also
 * receive the resource, initializer and property-description providers. Custom types get a lighter
 * wrapper built from the type alone.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ResourceHelpers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentFamilyFacadeDescriptionProvider: IConcurrentFamilyFacadeDescriptionProvider
    {
        public ConcurrentFamilyFacadeDescriptionProvider(
            IConcurrentFamilyFacadeTypesProvider familyFacadeTypesProvider,
            IConcurrentResourceManagerProvider resourceManagerProvider,
            IConcurrentPredefinedFamilyInitializerAdapterProvider familyInitializerProvider,
            IPredefinedFamilyPropertyDescriptionProvider propertyDescriptionProvider)
        {
            // All four dependencies are checked before any list is built, so a null argument is
            // caught before any description exists.
            Guard.ThrowIf.Argument.IsNull(familyFacadeTypesProvider, nameof(familyFacadeTypesProvider));
            Guard.ThrowIf.Argument.IsNull(resourceManagerProvider, nameof(resourceManagerProvider));
            Guard.ThrowIf.Argument.IsNull(familyInitializerProvider, nameof(familyInitializerProvider));
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionProvider, nameof(propertyDescriptionProvider));

            // One description is made per predefined type, in the order the types provider yields
            // them, and every description shares the same three provider instances.
            PredefinedFamilyDescriptions = familyFacadeTypesProvider.PredefinedFacadeTypes.ToConstantList<Type, IPredefinedFamilyDescription>(x => new PredefinedFamilyDescription(x, resourceManagerProvider, familyInitializerProvider, propertyDescriptionProvider));

            // Custom descriptions need nothing but the type itself.
            CustomFamilyFacadeDescriptions = familyFacadeTypesProvider.CustomFacadeTypes.ToConstantList<Type, IFamilyFacadeInformationProvider>(type => new CustomFamilyFacadeInformationProvider(type));
        }

        public ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions { get; }

        public ConstantList<IFamilyFacadeInformationProvider> CustomFamilyFacadeDescriptions { get; }
    }
}
