// Generated from the facade ITableViewFilter (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TableViewFilter".
    /// </summary>
    [FamilyDefinitionId("e081f464-58c4-46bc-aa0d-d165ebc1f1fd")]
    public sealed class TableViewFilterDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<InstanceId> GroupId { get; } = new ExchangePropertyDescription<InstanceId>("GroupId", "Group id", @"Table view filter", @"");
        public IExchangePropertyDescription<int> Index { get; } = new ExchangePropertyDescription<int>("Index", "Index", @"Table view filter", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public TableViewFilterDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Table view filter"; } }
    }
}
