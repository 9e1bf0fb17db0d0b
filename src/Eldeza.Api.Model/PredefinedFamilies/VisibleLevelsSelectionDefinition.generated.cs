// Generated from the facade IVisibleLevelsSelection (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System.Collections.Generic;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "VisibleLevelsSelection".
    /// </summary>
    [FamilyDefinitionId("9eabd751-63dc-40a0-9a1d-4e858ba35874")]
    public sealed class VisibleLevelsSelectionDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<IReadOnlyList<InstanceId>> HiddenStoreyIds { get; } = new ExchangePropertyDescription<IReadOnlyList<InstanceId>>("HiddenStoreyIds", "Visible levels", @"Level", @"");
        public VisibleLevelsSelectionDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Visible levels selection"; } }
    }
}
