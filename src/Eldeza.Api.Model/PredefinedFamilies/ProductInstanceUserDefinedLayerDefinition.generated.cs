/*
 * Describes a family that ties a ProductInstanceId to a LayerName string, both under "View
 * parameters", plus the shared Name description. It follows the exclusion families' pattern with
 * one extra string property.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("a7d0d6ab-d80e-4284-b874-60c6c05e2beb")]
    public sealed class ProductInstanceUserDefinedLayerDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId> ProductInstanceId { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId>("ProductInstanceId", "ProductInstance ID", @"View parameters", @"");
        /// <summary>
        /// LayerName is plain string, so no value type restricts which layer names it can hold.
        /// </summary>
        public IExchangePropertyDescription<string> LayerName { get; } = new ExchangePropertyDescription<string>("LayerName", "Layer name", @"View parameters", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public ProductInstanceUserDefinedLayerDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Product instance user defined layer"; } }
    }
}
