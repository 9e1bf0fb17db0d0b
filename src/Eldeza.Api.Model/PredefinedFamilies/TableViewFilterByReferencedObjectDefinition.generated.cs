// Generated from the facade ITableViewFilterByReferencedObject (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TableViewFilterByReferencedObject".
    /// </summary>
    [FamilyDefinitionId("b496bc6c-4a6c-4615-9fa2-1849c225b3e5")]
    public sealed class TableViewFilterByReferencedObjectDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<InstanceId> PropertyFilterId { get; } = new ExchangePropertyDescription<InstanceId>("PropertyFilterId", "Filter by property id", @"Table view filter by referenced object", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public TableViewFilterByReferencedObjectDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Table view filter by referenced object"; } }
    }
}
