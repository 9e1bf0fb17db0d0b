/*
 * Describes categorization with two descriptions under "Categorization": a ProductKind and a
 * Catalog string. Catalog is the only description in this document with a non-empty fourth
 * argument.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("187add8d-22b5-4fad-96af-4deb4b5ddb8a")]
    public sealed class ProductCategorizationDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.ProductKind> ProductKind { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.ProductKind>("ProductKind", "Component kind", @"Categorization", @"");
        /// <summary>
        /// The fourth argument joins two verbatim strings with "\n", so the text spans two lines.
        /// Doubled quotes inside verbatim strings yield single quotes, and the backslash stays a
        /// single literal character.
        /// </summary>
        public IExchangePropertyDescription<string> Catalog { get; } = new ExchangePropertyDescription<string>("Catalog", "Catalog", @"Categorization", @"A string that specifies the categorization of the product in the project manager tree. The ""\"" character is used as a nesting separator. To use product properties, you can set the string value as a formula." + "\n" +
@"Example: the value ""Cataloged\Products"" will place the product in the ""Products"" category, which is nested within the ""Cataloged"" category.");
        public ProductCategorizationDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Categorization"; } }
    }
}
