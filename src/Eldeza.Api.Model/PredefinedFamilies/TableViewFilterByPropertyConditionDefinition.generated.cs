// Generated from the facade ITableViewFilterByPropertyCondition (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.CommonValueObjects;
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
    [FamilyDefinitionId("a5760d5e-9875-4a04-bd52-34979e2e8277")]
    public sealed class TableViewFilterByPropertyConditionDefinition: FamilyDefinitionBase {
        /// <summary>
        /// FilterByFamilyId holds an InstanceId value. The third argument "Table view filter by
        /// property" is shared by every property but Name and equals the text FamilyName returns.
        /// </summary>
        public IExchangePropertyDescription<InstanceId> FilterByFamilyId { get; } = new ExchangePropertyDescription<InstanceId>("FilterByFamilyId", "Filter by family id", @"Table view filter by property", @"");
        /// <summary>
        /// PropertyId is a DataValueFieldId. This property and FilterByFamilyId appear with
        /// identical strings and types in TableViewFilterByPropertyExpressionDefinition.
        /// </summary>
        public IExchangePropertyDescription<DataValueFieldId> PropertyId { get; } = new ExchangePropertyDescription<DataValueFieldId>("PropertyId", "Property id", @"Table view filter by property", @"");
        /// <summary>
        /// ComparisonOperator and ReferenceValueType name both a property and its value type; in
        /// each type argument the name resolves to the type, so the property does not shadow it.
        /// </summary>
        public IExchangePropertyDescription<ComparisonOperator> ComparisonOperator { get; } = new ExchangePropertyDescription<ComparisonOperator>("ComparisonOperator", "Comparison operator", @"Table view filter by property", @"");
        public IExchangePropertyDescription<ReferenceValueType> ReferenceValueType { get; } = new ExchangePropertyDescription<ReferenceValueType>("ReferenceValueType", "Reference value type", @"Table view filter by property", @"");
        /// <summary>
        /// ReferenceValue (a TypedObject) and ReferenceValueFormula (a string) share the caption
        /// "Reference value". Only their first argument and value type tell them apart.
        /// </summary>
        public IExchangePropertyDescription<TypedObject> ReferenceValue { get; } = new ExchangePropertyDescription<TypedObject>("ReferenceValue", "Reference value", @"Table view filter by property", @"");
        public IExchangePropertyDescription<string> ReferenceValueFormula { get; } = new ExchangePropertyDescription<string>("ReferenceValueFormula", "Reference value", @"Table view filter by property", @"");
        /// <summary>
        /// The element type NestedFamilyFieldIdInHierarchy is the one
        /// TableViewColumnReflectionDefinition uses for its nested identifiers as well.
        /// </summary>
        public IExchangePropertyDescription<IReadOnlyList<NestedFamilyFieldIdInHierarchy>> NestedFamilyFieldIdentifiers { get; } = new ExchangePropertyDescription<IReadOnlyList<NestedFamilyFieldIdInHierarchy>>("NestedFamilyFieldIdentifiers", "Nested family field identifiers", @"Table view filter by property", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        /// <summary>
        /// Property initializers run before this body, so all eight descriptions are assigned when
        /// Initialize() is called.
        /// </summary>
        public TableViewFilterByPropertyConditionDefinition() { Initialize(); }
        /// <summary>
        /// TableViewFilterByPropertyExpressionDefinition returns this same text. The two families
        /// differ by their FamilyDefinitionId values, not by FamilyName.
        /// </summary>
        protected override string FamilyName { get { return @"Table view filter by property"; } }
    }
}
