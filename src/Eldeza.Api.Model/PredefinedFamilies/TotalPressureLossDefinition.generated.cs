// Generated from the facade ITotalPressureLoss (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TotalPressureLoss".
    /// </summary>
    [FamilyDefinitionId("3a94045d-e587-4146-8138-b1f9f36beb29")]
    public sealed class TotalPressureLossDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<Pascal> TotalPressureLoss { get; } = new ExchangePropertyDescription<Pascal>("TotalPressureLoss", "Total pressure loss", @"Ventilation", @"");
        public TotalPressureLossDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Total pressure loss"; } }
    }
}
