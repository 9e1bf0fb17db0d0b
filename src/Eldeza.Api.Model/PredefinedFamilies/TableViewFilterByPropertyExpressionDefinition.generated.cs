// Generated from the facade ITableViewFilterByPropertyExpression (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System.Collections.Generic;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TableViewFilterByProperty".
    /// </summary>
    [FamilyDefinitionId("34d14706-dc19-40c5-9584-1bbd3535ab52")]
    public sealed class TableViewFilterByPropertyExpressionDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<InstanceId> FilterByFamilyId { get; } = new ExchangePropertyDescription<InstanceId>("FilterByFamilyId", "Filter by family id", @"Table view filter by property", @"");
        public IExchangePropertyDescription<DataValueFieldId> PropertyId { get; } = new ExchangePropertyDescription<DataValueFieldId>("PropertyId", "Property id", @"Table view filter by property", @"");
        public IExchangePropertyDescription<string> Expression { get; } = new ExchangePropertyDescription<string>("Expression", "Expression", @"Table view filter by property", @"");
        public IExchangePropertyDescription<IReadOnlyList<InstanceId>> FiltersByPropertyConditionsIds { get; } = new ExchangePropertyDescription<IReadOnlyList<InstanceId>>("FiltersByPropertyConditionsIds", "Filters by property ids", @"Table view filter by property", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public TableViewFilterByPropertyExpressionDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Table view filter by property"; } }
    }
}
