/*
 * Defines the family that holds only the Name description, with FamilyName, label and group string
 * all equal to "Name".
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("22d9f224-0e4d-4a30-b420-dffb5f9bbca1")]
    public sealed class ProductNameDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public ProductNameDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Name"; } }
    }
}
