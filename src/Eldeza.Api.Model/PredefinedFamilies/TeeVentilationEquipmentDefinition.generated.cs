// Generated from the facade ITeeVentilationEquipment (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TeeVentilationEquipment".
    /// </summary>
    [FamilyDefinitionId("e4bbed66-112a-4c55-b231-6f36448b3ecf")]
    public sealed class TeeVentilationEquipmentDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<PrincipalAngle> BranchAngle { get; } = new ExchangePropertyDescription<PrincipalAngle>("BranchAngle", "Branch angle", @"Tee ventilation equipment", @"");
        public IExchangePropertyDescription<Length> TrunkLength { get; } = new ExchangePropertyDescription<Length>("TrunkLength", "Trunk length", @"Tee ventilation equipment", @"");
        public IExchangePropertyDescription<Length> BranchLength { get; } = new ExchangePropertyDescription<Length>("BranchLength", "Branch length", @"Tee ventilation equipment", @"");
        public IExchangePropertyDescription<Distance> DistanceToIntersection { get; } = new ExchangePropertyDescription<Distance>("DistanceToIntersection", "Distance to intersection", @"Tee ventilation equipment", @"");
        public TeeVentilationEquipmentDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Tee ventilation equipment"; } }
    }
}
