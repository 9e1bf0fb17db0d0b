/*
 * Defines a family with a single Area-typed description, MinimumAllowableCrossSectionalArea,
 * grouped under "Ventilation", and calls Initialize once that description exists.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("5673dc57-57bf-4578-827f-ad0ac9df94ca")]
    public sealed class MinimumAllowableCrossSectionalAreaDefinition: FamilyDefinitionBase {
        /// <summary>
        /// Area comes from Prisarix.Common.ValueObjects.Common, the same namespace as the Length
        /// and Distance types used by other definitions here.
        /// </summary>
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Area> MinimumAllowableCrossSectionalArea { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Area>("MinimumAllowableCrossSectionalArea", "Minimum allowable cross-sectional area", @"Ventilation", @"");
        public MinimumAllowableCrossSectionalAreaDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Minimum allowable cross-sectional area"; } }
    }
}
