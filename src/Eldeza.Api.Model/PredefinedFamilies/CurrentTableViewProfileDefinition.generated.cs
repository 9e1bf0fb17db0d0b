// Generated from the facade ICurrentTableViewProfile (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "CurrentTableViewProfile".
    /// </summary>
    [FamilyDefinitionId("8262a286-af0d-4d79-ac9d-6b52c4589d56")]
    public sealed class CurrentTableViewProfileDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<ProductId> ProfileProductId { get; } = new ExchangePropertyDescription<ProductId>("ProfileProductId", "Current table view profile", @"View parameters", @"");
        public CurrentTableViewProfileDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Current table view profile"; } }
    }
}
