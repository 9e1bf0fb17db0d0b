// Generated from the facade IViewCurrentLevel (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "LevelSelection".
    /// </summary>
    [FamilyDefinitionId("a5198a1d-1c6f-4e7d-a973-6bd92da065da")]
    public sealed class ViewCurrentLevelDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<InstanceId> StoreyId { get; } = new ExchangePropertyDescription<InstanceId>("StoreyId", "Current level", @"Level", @"");
        public ViewCurrentLevelDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Level selection"; } }
    }
}
