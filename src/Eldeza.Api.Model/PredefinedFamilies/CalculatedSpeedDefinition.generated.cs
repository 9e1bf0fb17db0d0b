// Generated from the facade ICalculatedSpeed (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "CalculatedSpeed".
    /// </summary>
    [FamilyDefinitionId("0d3656b0-1469-4529-8cfb-e1e9bb10b7e2")]
    public sealed class CalculatedSpeedDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Speed> CalculatedSpeed { get; } = new ExchangePropertyDescription<Speed>("CalculatedSpeed", "Calculated speed", @"Ventilation", @"");
        public CalculatedSpeedDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Calculated speed"; } }
    }
}
