// Generated from the facade IViewPath (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "ViewName".
    /// </summary>
    [FamilyDefinitionId("6e83a908-1e5e-4c86-b390-8b13224b589e")]
    public sealed class ViewPathDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "View name", @"View parameters", @"");
        public IExchangePropertyDescription<string> Catalog { get; } = new ExchangePropertyDescription<string>("Catalog", "Catalog", @"View parameters", @"");
        public ViewPathDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"View name"; } }
    }
}
