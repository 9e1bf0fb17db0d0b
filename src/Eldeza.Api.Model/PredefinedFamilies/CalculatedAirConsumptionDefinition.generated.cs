// Generated from the facade ICalculatedAirConsumption (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "CalculatedAirConsumption".
    /// </summary>
    [FamilyDefinitionId("0858ecaa-e113-457e-8dba-6fd80b812929")]
    public sealed class CalculatedAirConsumptionDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<VolumetricFlow> AirConsumption { get; } = new ExchangePropertyDescription<VolumetricFlow>("AirConsumption", "Air consumption", @"Ventilation", @"");
        public CalculatedAirConsumptionDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Calculated air consumption"; } }
    }
}
