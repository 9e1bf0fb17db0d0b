// Generated from the facade ICurrentBuildingSelection (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "CurrentBuilding".
    /// </summary>
    [FamilyDefinitionId("7f599d23-a14e-46cd-8532-f8ad2e129d94")]
    public sealed class CurrentBuildingSelectionDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<InstanceId> BuildingId { get; } = new ExchangePropertyDescription<InstanceId>("BuildingId", "Current building", @"Building", @"");
        public CurrentBuildingSelectionDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Current building"; } }
    }
}
