/*
 * Defines a prototype family with one Count description typed as uint, so the value type itself
 * rules out negative counts.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("114fadbe-0eca-4ce3-a3e8-5f4c1d4f4265")]
    public sealed class PrototypeDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<uint> Count { get; } = new ExchangePropertyDescription<uint>("Count", "Instances count", @"Prototype", @"");
        public PrototypeDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Prototype"; } }
    }
}
