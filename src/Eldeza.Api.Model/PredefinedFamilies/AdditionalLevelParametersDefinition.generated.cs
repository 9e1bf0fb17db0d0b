// Generated from the facade IAdditionalLevelParameters (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "AdditionalLevelParameters".
    /// </summary>
    [FamilyDefinitionId("6127063c-3ecd-437e-873e-b04a17ff8502")]
    public sealed class AdditionalLevelParametersDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Meter> LevelElevationMark { get; } = new ExchangePropertyDescription<Meter>("LevelElevationMark", "Level elevation mark", @"Level", @"");
        public AdditionalLevelParametersDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Additional level parameters"; } }
    }
}
