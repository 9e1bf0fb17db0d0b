// Generated from the facade ITableViewProfile (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TableViewProfile".
    /// </summary>
    [FamilyDefinitionId("acb7cbb8-842b-402b-b9e7-5a9208d8c0ac")]
    public sealed class TableViewProfileDefinition: FamilyDefinitionBase {
        /// <summary>
        /// All ten descriptions here pass "Table view profile" as their third argument and an empty
        /// fourth. Unlike the other table view definitions in this set, this class declares no Name
        /// description of its own. GlobalCounterInitialValue is a signed int, so negative values
        /// fit its type.
        /// </summary>
        public IExchangePropertyDescription<int> GlobalCounterInitialValue { get; } = new ExchangePropertyDescription<int>("GlobalCounterInitialValue", "Global counter initial value", @"Table view profile", @"");
        /// <summary>
        /// ContentControlGroup holds an InstanceId, the same value type as the group ids elsewhere.
        /// Its caption, "Table view content control group", is worded differently from its
        /// identifier.
        /// </summary>
        public IExchangePropertyDescription<InstanceId> ContentControlGroup { get; } = new ExchangePropertyDescription<InstanceId>("ContentControlGroup", "Table view content control group", @"Table view profile", @"");
        /// <summary>
        /// ControlElementsFiltering, ControlElementsDuplication and HideEmptyColumnsInEditor are
        /// the three bool descriptions; each carries only true or false, with no third state.
        /// </summary>
        public IExchangePropertyDescription<bool> ControlElementsFiltering { get; } = new ExchangePropertyDescription<bool>("ControlElementsFiltering", "Control elements filtering", @"Table view profile", @"");
        public IExchangePropertyDescription<bool> ControlElementsDuplication { get; } = new ExchangePropertyDescription<bool>("ControlElementsDuplication", "Control elements duplication", @"Table view profile", @"");
        public IExchangePropertyDescription<bool> HideEmptyColumnsInEditor { get; } = new ExchangePropertyDescription<bool>("HideEmptyColumnsInEditor", "Hide empty columns in editor", @"Table view profile", @"");
        /// <summary>
        /// The five template descriptions from here on all carry FilePath values and differ only in
        /// their identifier and caption strings.
        /// </summary>
        public IExchangePropertyDescription<FilePath> ExportToWordTemplate { get; } = new ExchangePropertyDescription<FilePath>("ExportToWordTemplate", "Export to word template", @"Table view profile", @"");
        public IExchangePropertyDescription<FilePath> ExportToDwgTemplate { get; } = new ExchangePropertyDescription<FilePath>("ExportToDwgTemplate", "Export to dwg template", @"Table view profile", @"");
        public IExchangePropertyDescription<FilePath> TitlePageTemplate { get; } = new ExchangePropertyDescription<FilePath>("TitlePageTemplate", "Title page template", @"Table view profile", @"");
        public IExchangePropertyDescription<FilePath> FirstPageTemplate { get; } = new ExchangePropertyDescription<FilePath>("FirstPageTemplate", "First page template", @"Table view profile", @"");
        public IExchangePropertyDescription<FilePath> SubsequentPagesTemplate { get; } = new ExchangePropertyDescription<FilePath>("SubsequentPagesTemplate", "Subsequent pages template", @"Table view profile", @"");
        /// <summary>
        /// Property initializers run before this body, so all ten descriptions are assigned when
        /// Initialize() is called.
        /// </summary>
        public TableViewProfileDefinition() { Initialize(); }
        /// <summary>
        /// Returns the same text used as the third argument of every description in this class.
        /// </summary>
        protected override string FamilyName { get { return @"Table view profile"; } }
    }
}
