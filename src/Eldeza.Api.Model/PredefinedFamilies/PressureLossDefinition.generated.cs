/*
 * Defines a pressure loss family with one description typed as Pascal from
 * InternationalSystemOfUnits, grouped under "Ventilation" like the minimum cross-sectional area
 * family.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("d3683782-9200-44ce-b11c-f2f970b44512")]
    public sealed class PressureLossDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Prisarix.Common.InternationalSystemOfUnits.Pascal> PressureLoss { get; } = new ExchangePropertyDescription<Prisarix.Common.InternationalSystemOfUnits.Pascal>("PressureLoss", "Pressure loss", @"Ventilation", @"");
        public PressureLossDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Pressure loss"; } }
    }
}
