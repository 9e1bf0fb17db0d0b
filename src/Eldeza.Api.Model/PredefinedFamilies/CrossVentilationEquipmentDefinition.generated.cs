// Generated from the facade ICrossVentilationEquipment (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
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
    /// The exchange definition of the predefined family "CrossVentilationEquipment".
    /// </summary>
    [FamilyDefinitionId("97daf32d-52ab-49a2-896f-c81d3446bb91")]
    public sealed class CrossVentilationEquipmentDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<PrincipalAngle> BranchAngle { get; } = new ExchangePropertyDescription<PrincipalAngle>("BranchAngle", "Branch angle", @"Cross ventilation equipment", @"");
        public IExchangePropertyDescription<Length> TrunkLength { get; } = new ExchangePropertyDescription<Length>("TrunkLength", "Trunk length", @"Cross ventilation equipment", @"");
        public IExchangePropertyDescription<Length> BranchLength { get; } = new ExchangePropertyDescription<Length>("BranchLength", "Branch length", @"Cross ventilation equipment", @"");
        public IExchangePropertyDescription<Distance> DistanceToIntersection { get; } = new ExchangePropertyDescription<Distance>("DistanceToIntersection", "Distance to intersection", @"Cross ventilation equipment", @"");
        public CrossVentilationEquipmentDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Cross ventilation equipment"; } }
    }
}
