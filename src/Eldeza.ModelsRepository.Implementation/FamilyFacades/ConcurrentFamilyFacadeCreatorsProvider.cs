/*
 * Builds a table that maps each facade id to the creator generated for that facade, and does all
 * of it in the constructor. The description provider supplies a predefined list and a custom list.
 * Both lists go through the same fill helper into one dictionary builder, predefined first. The
 * builder is then turned into the constant dictionary that callers read.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentFamilyFacadeCreatorsProvider: IConcurrentFamilyFacadeCreatorsProvider
    {
        public ConcurrentFamilyFacadeCreatorsProvider(
            IConcurrentFamilyFacadeDescriptionProvider familyFacadeDescriptionProvider,
            IConcurrentFamilyFacadeImplementationGenerator familyFacadeImplementationGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(familyFacadeImplementationGenerator, nameof(familyFacadeImplementationGenerator));
            Guard.ThrowIf.Argument.IsNull(familyFacadeDescriptionProvider, nameof(familyFacadeDescriptionProvider));

            ConstantList<IPredefinedFamilyDescription> standardFacadeTypes = familyFacadeDescriptionProvider.PredefinedFamilyDescriptions;
            ConstantList<IFamilyFacadeInformationProvider> customFacadeTypes = familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions;

            // Capacity is the sum of both list sizes; for example, 4 predefined and 2 custom
            // facades give 6, one slot for each entry the two fill calls add.
            var facadeCreatorsBuilder = ConstantDictionary.CreateBuilder<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>>(standardFacadeTypes.Count + customFacadeTypes.Count);

            // Predefined descriptions are viewed as the wider information-provider type so that
            // one helper handles both lists.
            FillFamilyFacadeBuilder(facadeCreatorsBuilder, standardFacadeTypes.AsReadOnly().ToReadOnly<IFamilyFacadeInformationProvider>(), familyFacadeImplementationGenerator);

            FillFamilyFacadeBuilder(facadeCreatorsBuilder, customFacadeTypes, familyFacadeImplementationGenerator);

            // The builder is not used after this call; later reads go only through the constant
            // dictionary.
            FamilyFacadeCreators = facadeCreatorsBuilder.MoveToConstant();
        }

        public ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>> FamilyFacadeCreators { get; }

        private static void FillFamilyFacadeBuilder(ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>>.Builder builder, ReadOnlyList<IFamilyFacadeInformationProvider> facadeProviders, IConcurrentFamilyFacadeImplementationGenerator familyFacadeImplementationGenerator)
        {
            // Each key is the provider's own FacadeId, and each value is the creator generated
            // from that same provider.
            foreach (var providerCreator in facadeProviders)
            {
                builder.Add(providerCreator.FacadeId, familyFacadeImplementationGenerator.GenerateFamilyFacadeCreator(providerCreator));
            }
        }
    }
}
