// Generated from the facade IAirDistributorEquipment (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "AirDistributorEquipment".
    /// </summary>
    [FamilyDefinitionId("cf77daae-e280-4f6c-9d1b-ddc589f21e4c")]
    public sealed class AirDistributorEquipmentDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<IReadOnlyList<VolumetricFlowPressurePair>> PressureLossOnVolumetricFlowDependenceInflow { get; } = new ExchangePropertyDescription<IReadOnlyList<VolumetricFlowPressurePair>>("PressureLossOnVolumetricFlowDependenceInflow", "Air supply pressure loss graph", @"Air distributor equipment", @"");
        public IExchangePropertyDescription<IReadOnlyList<VolumetricFlowPressurePair>> PressureLossOnVolumetricFlowDependenceExhaust { get; } = new ExchangePropertyDescription<IReadOnlyList<VolumetricFlowPressurePair>>("PressureLossOnVolumetricFlowDependenceExhaust", "Air removal pressure loss graph", @"Air distributor equipment", @"");
        public IExchangePropertyDescription<Length> EquivalentDiameter { get; } = new ExchangePropertyDescription<Length>("EquivalentDiameter", "Equivalent diameter", @"Air distributor equipment", @"");
        public AirDistributorEquipmentDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Air distributor equipment"; } }
    }
}
