// Generated from the facade IVisibleSystemsSelection (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System.Collections.Generic;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "VisibleSystemsSelection".
    /// </summary>
    [FamilyDefinitionId("12940805-c699-4ae5-b0bb-923ac2e31261")]
    public sealed class VisibleSystemsSelectionDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<IReadOnlyList<RepositoryObjectId>> HiddenSystemProductIds { get; } = new ExchangePropertyDescription<IReadOnlyList<RepositoryObjectId>>("HiddenSystemProductIds", "Visible systems", @"System", @"");
        public VisibleSystemsSelectionDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Visible systems selection"; } }
    }
}
