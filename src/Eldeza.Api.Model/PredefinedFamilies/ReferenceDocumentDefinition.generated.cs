/*
 * Describes a reference document with four descriptions under "Reference document": a title, a
 * designation and a note as strings, and a Link typed as UrlString.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("4d415f68-f933-467c-a367-94e812abbf8d")]
    public sealed class ReferenceDocumentDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<string> Title { get; } = new ExchangePropertyDescription<string>("Title", "Reference document title", @"Reference document", @"");
        public IExchangePropertyDescription<string> Designation { get; } = new ExchangePropertyDescription<string>("Designation", "Designation", @"Reference document", @"");
        public IExchangePropertyDescription<string> Note { get; } = new ExchangePropertyDescription<string>("Note", "Note", @"Reference document", @"");
        /// <summary>
        /// Link uses UrlString rather than string, unlike the three text fields above it, and keeps
        /// the same empty fourth argument.
        /// </summary>
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.UrlString> Link { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.UrlString>("Link", "Link", @"Reference document", @"");
        public ReferenceDocumentDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Reference document"; } }
    }
}
