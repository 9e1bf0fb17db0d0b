/*
 * Describes the exchangeable properties of a main set sheet family as a fixed list of typed
 * property descriptions. The list covers sheet identity, numbering, six project participant slots,
 * four change slots and four approver slots. Each property is an IExchangePropertyDescription<T>
 * created by its own initializer, with the property name as the first constructor argument and a
 * group string as the third. Slot-numbered properties therefore share labels like "Work type" and
 * differ only by group. The constructor then calls the inherited Initialize, FamilyName returns
 * the family name string, and the FamilyDefinitionId attribute attaches a fixed GUID.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    /// <summary>
    /// The GUID string here differs from those on every other definition in this document. The
    /// class is sealed, so this id and its property set cannot be extended by a subclass.
    /// </summary>
    [FamilyDefinitionId("0b7418de-6a51-407a-b16f-82acbaaefb78")]
    public sealed class MainSetSheetDefinition: FamilyDefinitionBase {
        /// <summary>
        /// The first three descriptions belong to the "Main set sheet" group, the same string
        /// FamilyName returns. Their first constructor argument repeats the property name, so
        /// renaming a property without updating that string would make the two disagree. The fourth
        /// argument is empty here and in every description of this class.
        /// </summary>
        public IExchangePropertyDescription<string> Title { get; } = new ExchangePropertyDescription<string>("Title", "Sheet title", @"Main set sheet", @"");
        public IExchangePropertyDescription<string> Number { get; } = new ExchangePropertyDescription<string>("Number", "Sheet number", @"Main set sheet", @"");
        public IExchangePropertyDescription<string> Note { get; } = new ExchangePropertyDescription<string>("Note", "Note", @"Main set sheet", @"");
        /// <summary>
        /// AutoNumberKey is typed as InstanceId rather than string, the same identifier type used
        /// by other definitions in this document. Together with the ManualNumber text it forms the
        /// "Sheet numbering" group.
        /// </summary>
        public IExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId> AutoNumberKey { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId>("AutoNumberKey", "Sheet auto number key", @"Sheet numbering", @"");
        public IExchangePropertyDescription<string> ManualNumber { get; } = new ExchangePropertyDescription<string>("ManualNumber", "Manual sheet number", @"Sheet numbering", @"");
        /// <summary>
        /// Participants occupy six numbered slots, 1 through 6, and each slot has exactly three
        /// descriptions in the same order: work type, surname and date. The second argument ("Work
        /// type", "Surname", "Date") repeats across slots, so only the property name and the group
        /// string "Project participant N" tell the slots apart. A seventh slot would mean three new
        /// properties following the same pattern.
        /// </summary>
        public IExchangePropertyDescription<string> Participant1WorkType { get; } = new ExchangePropertyDescription<string>("Participant1WorkType", "Work type", @"Project participant 1", @"");
        public IExchangePropertyDescription<string> Participant1Surname { get; } = new ExchangePropertyDescription<string>("Participant1Surname", "Surname", @"Project participant 1", @"");
        /// <summary>
        /// Every date in this class, for participants, changes and approvers alike, uses
        /// NullableWrapperOfStruct&lt;MonthYearDate&gt; as its value type instead of MonthYearDate
        /// directly, so code reading these dates must go through that wrapper.
        /// </summary>
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Participant1MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Participant1MonthYearDate", "Date", @"Project participant 1", @"");
        /// <summary>
        /// Slot 2 mirrors slot 1, and only the digit in the name and group changes: for example,
        /// "Participant2Surname" sits under "Project participant 2".
        /// </summary>
        public IExchangePropertyDescription<string> Participant2WorkType { get; } = new ExchangePropertyDescription<string>("Participant2WorkType", "Work type", @"Project participant 2", @"");
        public IExchangePropertyDescription<string> Participant2Surname { get; } = new ExchangePropertyDescription<string>("Participant2Surname", "Surname", @"Project participant 2", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Participant2MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Participant2MonthYearDate", "Date", @"Project participant 2", @"");
        /// <summary>
        /// Slots 3 to 5 follow the same three-property pattern.
        /// </summary>
        public IExchangePropertyDescription<string> Participant3WorkType { get; } = new ExchangePropertyDescription<string>("Participant3WorkType", "Work type", @"Project participant 3", @"");
        public IExchangePropertyDescription<string> Participant3Surname { get; } = new ExchangePropertyDescription<string>("Participant3Surname", "Surname", @"Project participant 3", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Participant3MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Participant3MonthYearDate", "Date", @"Project participant 3", @"");
        public IExchangePropertyDescription<string> Participant4WorkType { get; } = new ExchangePropertyDescription<string>("Participant4WorkType", "Work type", @"Project participant 4", @"");
        public IExchangePropertyDescription<string> Participant4Surname { get; } = new ExchangePropertyDescription<string>("Participant4Surname", "Surname", @"Project participant 4", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Participant4MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Participant4MonthYearDate", "Date", @"Project participant 4", @"");
        public IExchangePropertyDescription<string> Participant5WorkType { get; } = new ExchangePropertyDescription<string>("Participant5WorkType", "Work type", @"Project participant 5", @"");
        public IExchangePropertyDescription<string> Participant5Surname { get; } = new ExchangePropertyDescription<string>("Participant5Surname", "Surname", @"Project participant 5", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Participant5MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Participant5MonthYearDate", "Date", @"Project participant 5", @"");
        /// <summary>
        /// Slot 6 is the last participant slot, and no description exists for a seventh
        /// participant.
        /// </summary>
        public IExchangePropertyDescription<string> Participant6WorkType { get; } = new ExchangePropertyDescription<string>("Participant6WorkType", "Work type", @"Project participant 6", @"");
        public IExchangePropertyDescription<string> Participant6Surname { get; } = new ExchangePropertyDescription<string>("Participant6Surname", "Surname", @"Project participant 6", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Participant6MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Participant6MonthYearDate", "Date", @"Project participant 6", @"");
        /// <summary>
        /// Changes occupy four numbered slots, 1 through 4, each with five descriptions in the same
        /// order under "Change N": change number, section count, entry kind, permit designation and
        /// date.
        /// </summary>
        public IExchangePropertyDescription<string> Change1Number { get; } = new ExchangePropertyDescription<string>("Change1Number", "Change number", @"Change 1", @"");
        /// <summary>
        /// The section count is typed as string, not as a number, so its type places no numeric
        /// range on it; a value such as "3" is held as text.
        /// </summary>
        public IExchangePropertyDescription<string> Change1SectionCount { get; } = new ExchangePropertyDescription<string>("Change1SectionCount", "Number of sections", @"Change 1", @"");
        /// <summary>
        /// Entry kind is typed as ChangeEntryKind from BasicData.Documentation rather than string,
        /// unlike the free-text fields around it.
        /// </summary>
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind> Change1EntryKind { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind>("Change1EntryKind", "Change entry kind", @"Change 1", @"");
        public IExchangePropertyDescription<string> Change1PermitDesignation { get; } = new ExchangePropertyDescription<string>("Change1PermitDesignation", "Permit designation", @"Change 1", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Change1MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Change1MonthYearDate", "Date", @"Change 1", @"");
        /// <summary>
        /// Change slot 2 repeats slot 1's five descriptions under the group "Change 2".
        /// </summary>
        public IExchangePropertyDescription<string> Change2Number { get; } = new ExchangePropertyDescription<string>("Change2Number", "Change number", @"Change 2", @"");
        public IExchangePropertyDescription<string> Change2SectionCount { get; } = new ExchangePropertyDescription<string>("Change2SectionCount", "Number of sections", @"Change 2", @"");
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind> Change2EntryKind { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind>("Change2EntryKind", "Change entry kind", @"Change 2", @"");
        public IExchangePropertyDescription<string> Change2PermitDesignation { get; } = new ExchangePropertyDescription<string>("Change2PermitDesignation", "Permit designation", @"Change 2", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Change2MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Change2MonthYearDate", "Date", @"Change 2", @"");
        public IExchangePropertyDescription<string> Change3Number { get; } = new ExchangePropertyDescription<string>("Change3Number", "Change number", @"Change 3", @"");
        public IExchangePropertyDescription<string> Change3SectionCount { get; } = new ExchangePropertyDescription<string>("Change3SectionCount", "Number of sections", @"Change 3", @"");
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind> Change3EntryKind { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind>("Change3EntryKind", "Change entry kind", @"Change 3", @"");
        public IExchangePropertyDescription<string> Change3PermitDesignation { get; } = new ExchangePropertyDescription<string>("Change3PermitDesignation", "Permit designation", @"Change 3", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Change3MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Change3MonthYearDate", "Date", @"Change 3", @"");
        /// <summary>
        /// Change slot 4 is the last one, which gives the class 20 change properties in total.
        /// </summary>
        public IExchangePropertyDescription<string> Change4Number { get; } = new ExchangePropertyDescription<string>("Change4Number", "Change number", @"Change 4", @"");
        public IExchangePropertyDescription<string> Change4SectionCount { get; } = new ExchangePropertyDescription<string>("Change4SectionCount", "Number of sections", @"Change 4", @"");
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind> Change4EntryKind { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind>("Change4EntryKind", "Change entry kind", @"Change 4", @"");
        public IExchangePropertyDescription<string> Change4PermitDesignation { get; } = new ExchangePropertyDescription<string>("Change4PermitDesignation", "Permit designation", @"Change 4", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Change4MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Change4MonthYearDate", "Date", @"Change 4", @"");
        /// <summary>
        /// Approvers occupy four numbered slots, each with three descriptions under "Approver N":
        /// job position, surname and date. The first member is Position rather than the
        /// participants' WorkType, while surname and date follow the participant pattern.
        /// </summary>
        public IExchangePropertyDescription<string> Approver1Position { get; } = new ExchangePropertyDescription<string>("Approver1Position", "Job position", @"Approver 1", @"");
        public IExchangePropertyDescription<string> Approver1Surname { get; } = new ExchangePropertyDescription<string>("Approver1Surname", "Surname", @"Approver 1", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Approver1MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Approver1MonthYearDate", "Date", @"Approver 1", @"");
        public IExchangePropertyDescription<string> Approver2Position { get; } = new ExchangePropertyDescription<string>("Approver2Position", "Job position", @"Approver 2", @"");
        public IExchangePropertyDescription<string> Approver2Surname { get; } = new ExchangePropertyDescription<string>("Approver2Surname", "Surname", @"Approver 2", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Approver2MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Approver2MonthYearDate", "Date", @"Approver 2", @"");
        public IExchangePropertyDescription<string> Approver3Position { get; } = new ExchangePropertyDescription<string>("Approver3Position", "Job position", @"Approver 3", @"");
        public IExchangePropertyDescription<string> Approver3Surname { get; } = new ExchangePropertyDescription<string>("Approver3Surname", "Surname", @"Approver 3", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Approver3MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Approver3MonthYearDate", "Date", @"Approver 3", @"");
        /// <summary>
        /// Approver slot 4 closes the list. The class holds 55 descriptions: 3 sheet fields, 2
        /// numbering fields, 18 participant fields, 20 change fields and 12 approver fields.
        /// </summary>
        public IExchangePropertyDescription<string> Approver4Position { get; } = new ExchangePropertyDescription<string>("Approver4Position", "Job position", @"Approver 4", @"");
        public IExchangePropertyDescription<string> Approver4Surname { get; } = new ExchangePropertyDescription<string>("Approver4Surname", "Surname", @"Approver 4", @"");
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>> Approver4MonthYearDate { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.NullableWrapperOfStruct<Eldeza.CommonValueObjects.MonthYearDate>>("Approver4MonthYearDate", "Date", @"Approver 4", @"");
        /// <summary>
        /// C# runs property initializers before the constructor body, so all 55 descriptions above
        /// are already assigned when Initialize is called.
        /// </summary>
        public MainSetSheetDefinition() { Initialize(); }
        /// <summary>
        /// The returned name equals the group string of Title, Number and Note.
        /// </summary>
        protected override string FamilyName { get { return @"Main set sheet"; } }
    }
}
