/*
 * Describes a family with a ProductInstanceId of type InstanceId under "View parameters" and a
 * Name under "Name". Its two descriptions match the leaders exclusion definition exactly, so only
 * the class, the GUID and the FamilyName text set them apart.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("0394b2b7-c03c-474f-956c-2ed7abf2ea4c")]
    public sealed class ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplateDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId> ProductInstanceId { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId>("ProductInstanceId", "ProductInstance ID", @"View parameters", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplateDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Product instance exclude from applying graphic symbol by view template"; } }
    }
}
