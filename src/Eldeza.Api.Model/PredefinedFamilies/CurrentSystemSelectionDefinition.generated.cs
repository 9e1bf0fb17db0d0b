// Generated from the facade ICurrentSystemSelection (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ObjectsClassification;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "CurrentSystem".
    /// </summary>
    [FamilyDefinitionId("c7870361-7590-443c-bd71-e5323ba63e43")]
    public sealed class CurrentSystemSelectionDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<RepositoryObjectId> SystemProductId { get; } = new ExchangePropertyDescription<RepositoryObjectId>("SystemProductId", "Current system", @"System", @"");
        public CurrentSystemSelectionDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Current system"; } }
    }
}
