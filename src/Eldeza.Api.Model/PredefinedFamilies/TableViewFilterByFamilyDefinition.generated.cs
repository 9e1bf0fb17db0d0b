// Generated from the facade ITableViewFilterByFamily (its [PredefinedFamily] id and [FamilyProperty] attributes, with those of its
// base interfaces that are no families of their own), like the other *.generated.cs definitions here.
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The exchange definition of the predefined family "TableViewFilterByFamily".
    /// </summary>
    [FamilyDefinitionId("b16a48ce-7eb8-44aa-9dc3-3ce069c2d941")]
    public sealed class TableViewFilterByFamilyDefinition: FamilyDefinitionBase {
        /// <summary>
        /// The properties here follow the same four-string pattern, with "Table view filter by
        /// family" as the third argument for all but Name. FilterId is an InstanceId, the same
        /// value type used for group and column ids in the other table view definitions.
        /// </summary>
        public IExchangePropertyDescription<InstanceId> FilterId { get; } = new ExchangePropertyDescription<InstanceId>("FilterId", "Filter id", @"Table view filter by family", @"");
        public IExchangePropertyDescription<FamilyFacadeId> SelectedFamilyId { get; } = new ExchangePropertyDescription<FamilyFacadeId>("SelectedFamilyId", "Selected family id", @"Table view filter by family", @"");
        /// <summary>
        /// The identifier "FamilyCondition" and the caption "Imposed condition" are worded
        /// differently, and the value type is FilterByFamilyCondition, not a type named like the
        /// property.
        /// </summary>
        public IExchangePropertyDescription<FilterByFamilyCondition> FamilyCondition { get; } = new ExchangePropertyDescription<FilterByFamilyCondition>("FamilyCondition", "Imposed condition", @"Table view filter by family", @"");
        /// <summary>
        /// FamilyLocation and AbsenceFamilyLocation each name both a property and its value type;
        /// inside the type argument the name resolves to the type, not to the property.
        /// </summary>
        public IExchangePropertyDescription<FamilyLocation> FamilyLocation { get; } = new ExchangePropertyDescription<FamilyLocation>("FamilyLocation", "Family location", @"Table view filter by family", @"");
        /// <summary>
        /// As a uint, the level cannot be negative: its range runs from 0 to uint.MaxValue.
        /// </summary>
        public IExchangePropertyDescription<uint> FamilyLocationLevel { get; } = new ExchangePropertyDescription<uint>("FamilyLocationLevel", "Family location level", @"Table view filter by family", @"");
        public IExchangePropertyDescription<AbsenceFamilyLocation> AbsenceFamilyLocation { get; } = new ExchangePropertyDescription<AbsenceFamilyLocation>("AbsenceFamilyLocation", "Absence family location", @"Table view filter by family", @"");
        /// <summary>
        /// Index is an int captioned "Index", as in TableViewFilterDefinition and
        /// TableViewGroupDefinition, but it carries this family's own third argument.
        /// </summary>
        public IExchangePropertyDescription<int> Index { get; } = new ExchangePropertyDescription<int>("Index", "Index", @"Table view filter by family", @"");
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        /// <summary>
        /// Property initializers run before this body, so all eight descriptions are assigned by
        /// the time Initialize() is called.
        /// </summary>
        public TableViewFilterByFamilyDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Table view filter by family"; } }
    }
}
