// Generated from the facade ITableViewColumnReflection (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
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
    /// The exchange definition of the predefined family "TableViewColumnReflection".
    /// </summary>
    [FamilyDefinitionId("bce553f3-3d2a-45af-b569-a6fd72bf731d")]
    public sealed class TableViewColumnReflectionDefinition: FamilyDefinitionBase {
        /// <summary>
        /// Every description here is built from four strings: the first repeats the property's own
        /// name, the second is a caption, the third is "Table view column reflection" (the same
        /// text FamilyName returns) for all but Name, and the fourth is empty. They are
        /// auto-property initializers, so C# assigns them before the constructor body runs.
        /// </summary>
        public IExchangePropertyDescription<InstanceId> GroupId { get; } = new ExchangePropertyDescription<InstanceId>("GroupId", "Group id", @"Table view column reflection", @"");
        public IExchangePropertyDescription<InstanceId> ColumnId { get; } = new ExchangePropertyDescription<InstanceId>("ColumnId", "Column id", @"Table view column reflection", @"");
        /// <summary>
        /// JoinType names both this property and its value type. In a type argument the name is
        /// looked up as a type, so the property does not shadow the enum. The same holds for
        /// SortingType and SummationKind below.
        /// </summary>
        public IExchangePropertyDescription<JoinType> JoinType { get; } = new ExchangePropertyDescription<JoinType>("JoinType", "Join type", @"Table view column reflection", @"");
        public IExchangePropertyDescription<SortingType> SortingType { get; } = new ExchangePropertyDescription<SortingType>("SortingType", "Sorting", @"Table view column reflection", @"");
        public IExchangePropertyDescription<string> Mask { get; } = new ExchangePropertyDescription<string>("Mask", "Mask", @"Table view column reflection", @"");
        public IExchangePropertyDescription<string> DefaultValueForAbsentProperties { get; } = new ExchangePropertyDescription<string>("DefaultValueForAbsentProperties", "Default value for absent properties", @"Table view column reflection", @"");
        /// <summary>
        /// FamilyFieldIdentifiers and NestedFamilyFieldIdentifiers differ only in element type,
        /// FamilyFieldIdInHierarchy versus NestedFamilyFieldIdInHierarchy. The nested element type
        /// is the one the filter-by-property condition definition also uses.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<FamilyFieldIdInHierarchy>> FamilyFieldIdentifiers { get; } = new ExchangePropertyDescription<IReadOnlyList<FamilyFieldIdInHierarchy>>("FamilyFieldIdentifiers", "Family field identifiers", @"Table view column reflection", @"");
        public IExchangePropertyDescription<IReadOnlyList<NestedFamilyFieldIdInHierarchy>> NestedFamilyFieldIdentifiers { get; } = new ExchangePropertyDescription<IReadOnlyList<NestedFamilyFieldIdInHierarchy>>("NestedFamilyFieldIdentifiers", "Nested family field identifiers", @"Table view column reflection", @"");
        public IExchangePropertyDescription<IReadOnlyList<InstanceId>> CounterIdentifiers { get; } = new ExchangePropertyDescription<IReadOnlyList<InstanceId>>("CounterIdentifiers", "Counter identifiers", @"Table view column reflection", @"");
        public IExchangePropertyDescription<SummationKind> SummationKind { get; } = new ExchangePropertyDescription<SummationKind>("SummationKind", "Summation kind", @"Table view column reflection", @"");
        public IExchangePropertyDescription<string> Separator { get; } = new ExchangePropertyDescription<string>("Separator", "Separator", @"Table view column reflection", @"");
        public IExchangePropertyDescription<string> PostSummationMask { get; } = new ExchangePropertyDescription<string>("PostSummationMask", "Postsummation mask", @"Table view column reflection", @"");
        /// <summary>
        /// PostSummationCounterIdentifiers reuses the caption "Counter identifiers" of
        /// CounterIdentifiers. The two are told apart only by their first argument, not by caption.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<InstanceId>> PostSummationCounterIdentifiers { get; } = new ExchangePropertyDescription<IReadOnlyList<InstanceId>>("PostSummationCounterIdentifiers", "Counter identifiers", @"Table view column reflection", @"");
        /// <summary>
        /// SortingPriority is a plain int, so any value, negative included, fits its type.
        /// </summary>
        public IExchangePropertyDescription<int> SortingPriority { get; } = new ExchangePropertyDescription<int>("SortingPriority", "Column sorting priority", @"Table view column reflection", @"");
        /// <summary>
        /// Name takes "Name" as its third argument instead of the family text, with the same four
        /// strings as the Name property of the other table view definitions here.
        /// </summary>
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        /// <summary>
        /// Because the initializers above run first, all fourteen descriptions are already assigned
        /// when Initialize() is called.
        /// </summary>
        public TableViewColumnReflectionDefinition() { Initialize(); }
        /// <summary>
        /// Returns the same text used as the third argument of every property except Name.
        /// </summary>
        protected override string FamilyName { get { return @"Table view column reflection"; } }
    }
}
