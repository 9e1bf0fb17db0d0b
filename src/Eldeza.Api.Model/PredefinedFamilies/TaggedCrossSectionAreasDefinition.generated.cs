// Generated from the facade ITaggedCrossSectionAreas (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using System.Collections.Generic;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TaggedCrossSectionAreas".
    /// </summary>
    [FamilyDefinitionId("8adff706-5937-46a6-b43c-32d5b80fafd9")]
    public sealed class TaggedCrossSectionAreasDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<IReadOnlyList<TaggedCrossSectionArea>> CrossSectionAreas { get; } = new ExchangePropertyDescription<IReadOnlyList<TaggedCrossSectionArea>>("CrossSectionAreas", "Tagged cross section areas", @"Ventilation", @"");
        public TaggedCrossSectionAreasDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Tagged cross section areas"; } }
    }
}
