using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model.PredefinedFamilies;

/// <summary>
/// Family definition for an attached document. Participant, change and approver slots are fixed at
/// six, four and four; each slot is a group of properties that shares one category caption, such as
/// "Change 2".
/// </summary>
[FamilyDefinitionId("0e2f75d6-999d-413a-b0f7-1143127898a5")]
public sealed class AttachedDocumentDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Every description here passes an empty unit, because these values are text, enums or dates
    /// and carry no unit of measure.
    /// </summary>
    public IExchangePropertyDescription<string> Title { get; } =
        new ExchangePropertyDescription<string>(name: "Title", caption: "Attached document title", categoryCaption: "Attached document", unit: "");

    public IExchangePropertyDescription<string> DocumentTypeCode { get; } =
        new ExchangePropertyDescription<string>(name: "DocumentTypeCode", caption: "Document type code", categoryCaption: "Attached document", unit: "");

    public IExchangePropertyDescription<string> Designation { get; } =
        new ExchangePropertyDescription<string>(name: "Designation", caption: "Designation", categoryCaption: "Attached document", unit: "");

    public IExchangePropertyDescription<string> Note { get; } =
        new ExchangePropertyDescription<string>(name: "Note", caption: "Note", categoryCaption: "Attached document", unit: "");

    /// <summary>
    /// The slot number appears both in the property name and in the category caption. A new slot
    /// must change both together, or its properties will show up under another slot's category.
    /// </summary>
    public IExchangePropertyDescription<string> Participant1WorkType { get; } =
        new ExchangePropertyDescription<string>(name: "Participant1WorkType", caption: "Work type", categoryCaption: "Project participant 1", unit: "");

    /// <summary>
    /// Captions such as "Surname" and "Date" repeat in every slot. Only the name and the category
    /// caption tell one slot's property from another's, so names must stay unique within the
    /// family.
    /// </summary>
    public IExchangePropertyDescription<string> Participant1Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Participant1Surname", caption: "Surname", categoryCaption: "Project participant 1", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    /// <summary>
    /// The date is wrapped so that a missing month and year can be stored as null. The suppressions
    /// cover only this declaration and are restored straight after it, so the analyzers keep
    /// checking every other property.
    /// </summary>
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant1MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Participant1MonthYearDate", caption: "Date", categoryCaption: "Project participant 1", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Participant2WorkType { get; } =
        new ExchangePropertyDescription<string>(name: "Participant2WorkType", caption: "Work type", categoryCaption: "Project participant 2", unit: "");

    public IExchangePropertyDescription<string> Participant2Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Participant2Surname", caption: "Surname", categoryCaption: "Project participant 2", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    /// <summary>
    /// Same nullable date shape as participant 1. Keep the disable and restore pairs around each
    /// date property rather than widening them over the whole class.
    /// </summary>
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant2MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Participant2MonthYearDate", caption: "Date", categoryCaption: "Project participant 2", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Participant3WorkType { get; } =
        new ExchangePropertyDescription<string>(name: "Participant3WorkType", caption: "Work type", categoryCaption: "Project participant 3", unit: "");

    public IExchangePropertyDescription<string> Participant3Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Participant3Surname", caption: "Surname", categoryCaption: "Project participant 3", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant3MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Participant3MonthYearDate", caption: "Date", categoryCaption: "Project participant 3", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Participant4WorkType { get; } =
        new ExchangePropertyDescription<string>(name: "Participant4WorkType", caption: "Work type", categoryCaption: "Project participant 4", unit: "");

    public IExchangePropertyDescription<string> Participant4Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Participant4Surname", caption: "Surname", categoryCaption: "Project participant 4", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant4MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Participant4MonthYearDate", caption: "Date", categoryCaption: "Project participant 4", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Participant5WorkType { get; } =
        new ExchangePropertyDescription<string>(name: "Participant5WorkType", caption: "Work type", categoryCaption: "Project participant 5", unit: "");

    public IExchangePropertyDescription<string> Participant5Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Participant5Surname", caption: "Surname", categoryCaption: "Project participant 5", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant5MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Participant5MonthYearDate", caption: "Date", categoryCaption: "Project participant 5", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Participant6WorkType { get; } =
        new ExchangePropertyDescription<string>(name: "Participant6WorkType", caption: "Work type", categoryCaption: "Project participant 6", unit: "");

    public IExchangePropertyDescription<string> Participant6Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Participant6Surname", caption: "Surname", categoryCaption: "Project participant 6", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant6MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Participant6MonthYearDate", caption: "Date", categoryCaption: "Project participant 6", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Change number and section count are stored as strings, not numbers. Whatever text the
    /// document carries is kept as written.
    /// </summary>
    public IExchangePropertyDescription<string> Change1Number { get; } =
        new ExchangePropertyDescription<string>(name: "Change1Number", caption: "Change number", categoryCaption: "Change 1", unit: "");

    public IExchangePropertyDescription<string> Change1SectionCount { get; } =
        new ExchangePropertyDescription<string>(name: "Change1SectionCount", caption: "Number of sections", categoryCaption: "Change 1", unit: "");

    /// <summary>
    /// The entry kind is typed by the ChangeEntryKind enum. Values outside that enum can't be
    /// represented in this property.
    /// </summary>
    public IExchangePropertyDescription<ChangeEntryKind> Change1EntryKind { get; } =
        new ExchangePropertyDescription<ChangeEntryKind>(name: "Change1EntryKind", caption: "Change entry kind", categoryCaption: "Change 1", unit: "");

    public IExchangePropertyDescription<string> Change1PermitDesignation { get; } =
        new ExchangePropertyDescription<string>(name: "Change1PermitDesignation", caption: "Permit designation", categoryCaption: "Change 1", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    /// <summary>
    /// Nullable month-year date for change 1. It follows the same suppression pattern as the
    /// participant dates.
    /// </summary>
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Change1MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Change1MonthYearDate", caption: "Date", categoryCaption: "Change 1", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Change2Number { get; } =
        new ExchangePropertyDescription<string>(name: "Change2Number", caption: "Change number", categoryCaption: "Change 2", unit: "");

    public IExchangePropertyDescription<string> Change2SectionCount { get; } =
        new ExchangePropertyDescription<string>(name: "Change2SectionCount", caption: "Number of sections", categoryCaption: "Change 2", unit: "");

    public IExchangePropertyDescription<ChangeEntryKind> Change2EntryKind { get; } =
        new ExchangePropertyDescription<ChangeEntryKind>(name: "Change2EntryKind", caption: "Change entry kind", categoryCaption: "Change 2", unit: "");

    public IExchangePropertyDescription<string> Change2PermitDesignation { get; } =
        new ExchangePropertyDescription<string>(name: "Change2PermitDesignation", caption: "Permit designation", categoryCaption: "Change 2", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Change2MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Change2MonthYearDate", caption: "Date", categoryCaption: "Change 2", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Change3Number { get; } =
        new ExchangePropertyDescription<string>(name: "Change3Number", caption: "Change number", categoryCaption: "Change 3", unit: "");

    public IExchangePropertyDescription<string> Change3SectionCount { get; } =
        new ExchangePropertyDescription<string>(name: "Change3SectionCount", caption: "Number of sections", categoryCaption: "Change 3", unit: "");

    public IExchangePropertyDescription<ChangeEntryKind> Change3EntryKind { get; } =
        new ExchangePropertyDescription<ChangeEntryKind>(name: "Change3EntryKind", caption: "Change entry kind", categoryCaption: "Change 3", unit: "");

    public IExchangePropertyDescription<string> Change3PermitDesignation { get; } =
        new ExchangePropertyDescription<string>(name: "Change3PermitDesignation", caption: "Permit designation", categoryCaption: "Change 3", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Change3MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Change3MonthYearDate", caption: "Date", categoryCaption: "Change 3", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Change4Number { get; } =
        new ExchangePropertyDescription<string>(name: "Change4Number", caption: "Change number", categoryCaption: "Change 4", unit: "");

    public IExchangePropertyDescription<string> Change4SectionCount { get; } =
        new ExchangePropertyDescription<string>(name: "Change4SectionCount", caption: "Number of sections", categoryCaption: "Change 4", unit: "");

    public IExchangePropertyDescription<ChangeEntryKind> Change4EntryKind { get; } =
        new ExchangePropertyDescription<ChangeEntryKind>(name: "Change4EntryKind", caption: "Change entry kind", categoryCaption: "Change 4", unit: "");

    public IExchangePropertyDescription<string> Change4PermitDesignation { get; } =
        new ExchangePropertyDescription<string>(name: "Change4PermitDesignation", caption: "Permit designation", categoryCaption: "Change 4", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Change4MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Change4MonthYearDate", caption: "Date", categoryCaption: "Change 4", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Approver slots hold a job position rather than a work type. Otherwise each has the same
    /// surname and date shape as a participant slot.
    /// </summary>
    public IExchangePropertyDescription<string> Approver1Position { get; } =
        new ExchangePropertyDescription<string>(name: "Approver1Position", caption: "Job position", categoryCaption: "Approver 1", unit: "");

    public IExchangePropertyDescription<string> Approver1Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Approver1Surname", caption: "Surname", categoryCaption: "Approver 1", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Approver1MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Approver1MonthYearDate", caption: "Date", categoryCaption: "Approver 1", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Approver2Position { get; } =
        new ExchangePropertyDescription<string>(name: "Approver2Position", caption: "Job position", categoryCaption: "Approver 2", unit: "");

    public IExchangePropertyDescription<string> Approver2Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Approver2Surname", caption: "Surname", categoryCaption: "Approver 2", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Approver2MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Approver2MonthYearDate", caption: "Date", categoryCaption: "Approver 2", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Approver3Position { get; } =
        new ExchangePropertyDescription<string>(name: "Approver3Position", caption: "Job position", categoryCaption: "Approver 3", unit: "");

    public IExchangePropertyDescription<string> Approver3Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Approver3Surname", caption: "Surname", categoryCaption: "Approver 3", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Approver3MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Approver3MonthYearDate", caption: "Date", categoryCaption: "Approver 3", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Approver4Position { get; } =
        new ExchangePropertyDescription<string>(name: "Approver4Position", caption: "Job position", categoryCaption: "Approver 4", unit: "");

    public IExchangePropertyDescription<string> Approver4Surname { get; } =
        new ExchangePropertyDescription<string>(name: "Approver4Surname", caption: "Surname", categoryCaption: "Approver 4", unit: "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Approver4MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>(name: "Approver4MonthYearDate", caption: "Date", categoryCaption: "Approver 4", unit: "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Initialize runs only after every property initializer above has run. Field initializers
    /// execute before the constructor body, so all descriptions already exist when the base class
    /// processes them.
    /// </summary>
    public AttachedDocumentDefinition() => Initialize();

    /// <summary>
    /// Family name shown for this definition. It is separate from the identifier in the
    /// FamilyDefinitionId attribute.
    /// </summary>
    protected override string FamilyName => "Attached document";
}
