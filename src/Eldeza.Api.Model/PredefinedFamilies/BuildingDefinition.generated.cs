// Generated from the facade IBuilding (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "Building".
    /// </summary>
    [FamilyDefinitionId("51e6867b-f898-4e0d-84b5-0449d75e2476")]
    public sealed class BuildingDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<string> Number { get; } = new ExchangePropertyDescription<string>("Number", "Building name", @"Building", @"");
        public BuildingDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Building"; } }
    }
}
