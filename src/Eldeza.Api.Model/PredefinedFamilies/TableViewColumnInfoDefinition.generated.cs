// Generated from the facade ITableViewColumnInfo (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TableViewColumn".
    /// </summary>
    [FamilyDefinitionId("f0a69b92-5ed1-41aa-ad3b-675adcdb9e70")]
    public sealed class TableViewColumnInfoDefinition: FamilyDefinitionBase {
        public IExchangePropertyDescription<PositiveScalar> ColumnWidth { get; } = new ExchangePropertyDescription<PositiveScalar>("ColumnWidth", "Column width", @"Table view column", @"");
        public IExchangePropertyDescription<ColumnDisplayMode> DisplayMode { get; } = new ExchangePropertyDescription<ColumnDisplayMode>("DisplayMode", "Display mode", @"Table view column", @"");
        public IExchangePropertyDescription<int> Index { get; } = new ExchangePropertyDescription<int>("Index", "Index", @"Table view column", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public TableViewColumnInfoDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Table view column"; } }
    }
}
