/*
 * Pairs a ProductInstanceId under "View parameters" with a Name description, the same two
 * descriptions as the graphic symbol exclusion family. The FamilyDefinitionId GUID and the
 * FamilyName text are what distinguish the two families.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("561b0ae9-1807-468c-8d1a-0c9af9a45d09")]
    public sealed class ProductInstanceExcludeFromApplyingLeadersByViewTemplateDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId> ProductInstanceId { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId>("ProductInstanceId", "ProductInstance ID", @"View parameters", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public ProductInstanceExcludeFromApplyingLeadersByViewTemplateDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Product instance exclude from applying leaders by view template"; } }
    }
}
