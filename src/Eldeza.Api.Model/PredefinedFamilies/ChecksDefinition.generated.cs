// Generated from the facade IChecks (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using JetBrains.Annotations;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "Checks".
    /// </summary>
    [FamilyDefinitionId("c7b969c8-7d87-4d1f-b8f7-ef381a9d30b0")]
    public sealed class ChecksDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<bool> CheckVentilationSystemBreak { get; } = new ExchangePropertyDescription<bool>("CheckVentilationSystemBreak", "Check ventilation system break", @"Checks", @"");
        public ChecksDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Checks"; } }
    }
}
