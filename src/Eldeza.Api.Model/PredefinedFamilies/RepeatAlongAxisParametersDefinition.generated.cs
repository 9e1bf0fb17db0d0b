/*
 * Describes parameters for repeating elements along a trace axis: a Transformation, a Length
 * spacing between elements, and a Distance minimum for the last segment. All three sit under one
 * group and are created before Initialize runs.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("f2f0c6ce-6109-483d-b970-6bf03191aba3")]
    public sealed class RepeatAlongAxisParametersDefinition: FamilyDefinitionBase {
        /// <summary>
        /// This Transformation shares the label "Coordinates and orientation" with other
        /// definitions, but it sits under "Repeating along trace axis" rather than "Graphic
        /// element".
        /// </summary>
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.TransformationMatrix> Transformation { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.TransformationMatrix>("Transformation", "Coordinates and orientation", @"Repeating along trace axis", @"");
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length> DistanceBetweenElements { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length>("DistanceBetweenElements", "Distance between elements", @"Repeating along trace axis", @"");
        /// <summary>
        /// The minimum last segment is a Distance, while the spacing above is a Length: two
        /// separate value types.
        /// </summary>
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Distance> MinimumLastSegmentLengthBetweenElements { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Distance>("MinimumLastSegmentLengthBetweenElements", "Minimum allowable length of the last segment to set an element", @"Repeating along trace axis", @"");
        public RepeatAlongAxisParametersDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Repeating along trace axis parameters"; } }
    }
}
