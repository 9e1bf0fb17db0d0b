// Generated from the facade ICurrentDwgViewTemplate (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "CurrentDwgViewTemplate".
    /// </summary>
    [FamilyDefinitionId("90d43144-b925-4097-af7f-2f0812243c85")]
    public sealed class CurrentDwgViewTemplateDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<ProductId> TemplateProductId { get; } = new ExchangePropertyDescription<ProductId>("TemplateProductId", "View template", @"View parameters", @"");
        public CurrentDwgViewTemplateDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Current dwg view template"; } }
    }
}
