// Generated from the facade ITemplateLeaderReference (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System.Text.Json.Serialization;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "LeaderByTemplate".
    /// </summary>
    [FamilyDefinitionId("7ed75f9a-c345-488c-98d1-a6d38fc5c926")]
    public sealed class TemplateLeaderReferenceDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<FamilyId> TemplateLeaderId { get; } = new ExchangePropertyDescription<FamilyId>("TemplateLeaderId", "Leader id", @"Leader", @"");
        public IExchangePropertyDescription<ProductInstanceId> ProductInstanceId { get; } = new ExchangePropertyDescription<ProductInstanceId>("ProductInstanceId", "Product instance id", @"Leader", @"");
        public TemplateLeaderReferenceDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Leader by template"; } }
    }
}
