// Generated from the facade IAxis (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "Axis".
    /// </summary>
    [FamilyDefinitionId("0962a548-9ada-49c0-82e2-cd09c386fc48")]
    public sealed class AxisDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<TraceSegmentInterpolation> TraceSegmentInterpolation { get; } = new ExchangePropertyDescription<TraceSegmentInterpolation>("TraceSegmentInterpolation", "Trace segment interpolation", @"Axis", @"");
        public IExchangePropertyDescription<IReadOnlyList<Position3D>> InterpolationPoints { get; } = new ExchangePropertyDescription<IReadOnlyList<Position3D>>("InterpolationPoints", "Interpolation points", @"Axis", @"");
        public IExchangePropertyDescription<Distance> BeginOffset { get; } = new ExchangePropertyDescription<Distance>("BeginOffset", "Begin offset", @"Axis", @"");
        public IExchangePropertyDescription<Distance> EndOffset { get; } = new ExchangePropertyDescription<Distance>("EndOffset", "End offset", @"Axis", @"");
        public AxisDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Axis"; } }
    }
}
