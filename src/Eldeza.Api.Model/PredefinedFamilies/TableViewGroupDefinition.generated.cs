// Generated from the facade ITableViewGroup (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TableViewGroup".
    /// </summary>
    [FamilyDefinitionId("d61b6341-3f6e-45f3-a7e2-3b67d25d9b4b")]
    public sealed class TableViewGroupDefinition: FamilyDefinitionBase {
        /// <summary>
        /// ParentGroupId is an InstanceId, the same type as GroupId in the column reflection and
        /// filter definitions. Every property but Name passes "Table view group" as its third
        /// argument.
        /// </summary>
        public IExchangePropertyDescription<InstanceId> ParentGroupId { get; } = new ExchangePropertyDescription<InstanceId>("ParentGroupId", "Parent group id", @"Table view group", @"");
        public IExchangePropertyDescription<bool> GroupUp { get; } = new ExchangePropertyDescription<bool>("GroupUp", "Group up", @"Table view group", @"");
        /// <summary>
        /// InitialValueSettingMethod names both the property and its value type; in the type
        /// argument the name resolves to the type.
        /// </summary>
        public IExchangePropertyDescription<InitialValueSettingMethod> InitialValueSettingMethod { get; } = new ExchangePropertyDescription<InitialValueSettingMethod>("InitialValueSettingMethod", "Initial value setting method", @"Table view group", @"");
        /// <summary>
        /// InitialCounterValue is a signed int, so a negative start fits its type, unlike the uint
        /// row counts below.
        /// </summary>
        public IExchangePropertyDescription<int> InitialCounterValue { get; } = new ExchangePropertyDescription<int>("InitialCounterValue", "Initial counter value", @"Table view group", @"");
        public IExchangePropertyDescription<int> Index { get; } = new ExchangePropertyDescription<int>("Index", "Index", @"Table view group", @"");
        /// <summary>
        /// Both empty-row counts are uint, so 0 is the smallest value and a negative count cannot
        /// be stored.
        /// </summary>
        public IExchangePropertyDescription<uint> NumberOfEmptyRowsBeforeSubGroups { get; } = new ExchangePropertyDescription<uint>("NumberOfEmptyRowsBeforeSubGroups", "Number of empty rows before sub groups", @"Table view group", @"");
        public IExchangePropertyDescription<uint> NumberOfEmptyRowsAfterSubGroups { get; } = new ExchangePropertyDescription<uint>("NumberOfEmptyRowsAfterSubGroups", "Number of empty rows after sub groups", @"Table view group", @"");
        /// <summary>
        /// Name uses "Name" rather than "Table view group" as its third argument, matching the
        /// other table view definitions.
        /// </summary>
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        /// <summary>
        /// Property initializers run before this body, so all eight descriptions are assigned when
        /// Initialize() is called.
        /// </summary>
        public TableViewGroupDefinition() { Initialize(); }
        /// <summary>
        /// Returns the same text passed as the third argument of every property but Name.
        /// </summary>
        protected override string FamilyName { get { return @"Table view group"; } }
    }
}
