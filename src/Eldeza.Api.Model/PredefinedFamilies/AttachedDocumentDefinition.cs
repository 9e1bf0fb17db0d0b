/*
 * Declares the attached document family as a fixed set of typed exchange property descriptions.
 * Each is a get-only property built by its initializer from four strings: a key, a display label,
 * a group caption and an empty fourth string. The descriptions form a header block, six project
 * participant slots, four change slots and four approver slots. The group captions keep repeated
 * labels such as Surname or Date apart. Every initializer has run before the constructor body
 * calls the base Initialize, and FamilyName supplies the family's caption.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model.PredefinedFamilies;

/// <summary>
/// The family carries a fixed identifier through this attribute. The class is sealed, so its set of
/// descriptions changes only by editing this class.
/// </summary>
[FamilyDefinitionId("0e2f75d6-999d-413a-b0f7-1143127898a5")]
public sealed class AttachedDocumentDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The first four descriptions share the group Attached document, which is also the text
    /// FamilyName returns. Keys in this file are string literals rather than nameof, so renaming a
    /// property leaves its key unchanged; here the key stays Title.
    /// </summary>
    public IExchangePropertyDescription<string> Title { get; } =
        new ExchangePropertyDescription<string>("Title", "Attached document title", "Attached document", "");

    /// <summary>
    /// The document type code is typed as string, so the description itself imposes no numeric form
    /// on the value.
    /// </summary>
    public IExchangePropertyDescription<string> DocumentTypeCode { get; } =
        new ExchangePropertyDescription<string>("DocumentTypeCode", "Document type code", "Attached document", "");

    /// <summary>
    /// The label Designation also appears in the documentation set family, but the key and group
    /// here belong to this family's description.
    /// </summary>
    public IExchangePropertyDescription<string> Designation { get; } =
        new ExchangePropertyDescription<string>("Designation", "Designation", "Attached document", "");

    /// <summary>
    /// Note is the last header description; everything after it sits in a numbered slot group.
    /// </summary>
    public IExchangePropertyDescription<string> Note { get; } =
        new ExchangePropertyDescription<string>("Note", "Note", "Attached document", "");

    /// <summary>
    /// Participant slots 1 to 6 each hold three descriptions: work type, surname and a month-year
    /// date. The slot number appears in both the key and the group. For example, this one has key
    /// Participant1WorkType, label Work type and group Project participant 1.
    /// </summary>
    public IExchangePropertyDescription<string> Participant1WorkType { get; } =
        new ExchangePropertyDescription<string>("Participant1WorkType", "Work type", "Project participant 1", "");

    /// <summary>
    /// Labels such as Surname repeat across the participant and approver slots, so only the key and
    /// the group caption tell Participant1Surname apart from Approver1Surname.
    /// </summary>
    public IExchangePropertyDescription<string> Participant1Surname { get; } =
        new ExchangePropertyDescription<string>("Participant1Surname", "Surname", "Project participant 1", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    /// <summary>
    /// Every date in this class is typed as a nullable NullableWrapperOfStruct of MonthYearDate, so
    /// an absent date is represented by null. The analyzer rules FU002 and F001 are disabled only
    /// around this declaration and restored right after it, so the rest of the class stays checked.
    /// </summary>
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant1MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Participant1MonthYearDate", "Date", "Project participant 1", "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Slot 2 repeats slot 1's three descriptions with the index 2 in both key and group.
    /// </summary>
    public IExchangePropertyDescription<string> Participant2WorkType { get; } =
        new ExchangePropertyDescription<string>("Participant2WorkType", "Work type", "Project participant 2", "");

    public IExchangePropertyDescription<string> Participant2Surname { get; } =
        new ExchangePropertyDescription<string>("Participant2Surname", "Surname", "Project participant 2", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant2MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Participant2MonthYearDate", "Date", "Project participant 2", "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Participant3WorkType { get; } =
        new ExchangePropertyDescription<string>("Participant3WorkType", "Work type", "Project participant 3", "");

    public IExchangePropertyDescription<string> Participant3Surname { get; } =
        new ExchangePropertyDescription<string>("Participant3Surname", "Surname", "Project participant 3", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant3MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Participant3MonthYearDate", "Date", "Project participant 3", "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Participant4WorkType { get; } =
        new ExchangePropertyDescription<string>("Participant4WorkType", "Work type", "Project participant 4", "");

    public IExchangePropertyDescription<string> Participant4Surname { get; } =
        new ExchangePropertyDescription<string>("Participant4Surname", "Surname", "Project participant 4", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant4MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Participant4MonthYearDate", "Date", "Project participant 4", "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Participant5WorkType { get; } =
        new ExchangePropertyDescription<string>("Participant5WorkType", "Work type", "Project participant 5", "");

    public IExchangePropertyDescription<string> Participant5Surname { get; } =
        new ExchangePropertyDescription<string>("Participant5Surname", "Surname", "Project participant 5", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant5MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Participant5MonthYearDate", "Date", "Project participant 5", "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Slot 6 is the last participant slot. A seventh slot would need the three declarations
    /// copied, with index 7 written into both the key literal and the group text.
    /// </summary>
    public IExchangePropertyDescription<string> Participant6WorkType { get; } =
        new ExchangePropertyDescription<string>("Participant6WorkType", "Work type", "Project participant 6", "");

    public IExchangePropertyDescription<string> Participant6Surname { get; } =
        new ExchangePropertyDescription<string>("Participant6Surname", "Surname", "Project participant 6", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Participant6MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Participant6MonthYearDate", "Date", "Project participant 6", "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Four change slots follow, grouped Change 1 to Change 4, each with five descriptions: number,
    /// section count, entry kind, permit designation and date. For example, this one has key
    /// Change1Number, label Change number and group Change 1.
    /// </summary>
    public IExchangePropertyDescription<string> Change1Number { get; } =
        new ExchangePropertyDescription<string>("Change1Number", "Change number", "Change 1", "");

    /// <summary>
    /// The section count is typed as string, unlike the int SheetCount in the documentation set
    /// families, so the value is carried as text.
    /// </summary>
    public IExchangePropertyDescription<string> Change1SectionCount { get; } =
        new ExchangePropertyDescription<string>("Change1SectionCount", "Number of sections", "Change 1", "");

    /// <summary>
    /// Entry kind is typed as ChangeEntryKind, the only description in this class not typed as
    /// string or the month-year date wrapper.
    /// </summary>
    public IExchangePropertyDescription<ChangeEntryKind> Change1EntryKind { get; } =
        new ExchangePropertyDescription<ChangeEntryKind>("Change1EntryKind", "Change entry kind", "Change 1", "");

    /// <summary>
    /// The permit designation is plain text, with the label Permit designation.
    /// </summary>
    public IExchangePropertyDescription<string> Change1PermitDesignation { get; } =
        new ExchangePropertyDescription<string>("Change1PermitDesignation", "Permit designation", "Change 1", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Change1MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Change1MonthYearDate", "Date", "Change 1", "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Change2Number { get; } =
        new ExchangePropertyDescription<string>("Change2Number", "Change number", "Change 2", "");

    public IExchangePropertyDescription<string> Change2SectionCount { get; } =
        new ExchangePropertyDescription<string>("Change2SectionCount", "Number of sections", "Change 2", "");

    public IExchangePropertyDescription<ChangeEntryKind> Change2EntryKind { get; } =
        new ExchangePropertyDescription<ChangeEntryKind>("Change2EntryKind", "Change entry kind", "Change 2", "");

    public IExchangePropertyDescription<string> Change2PermitDesignation { get; } =
        new ExchangePropertyDescription<string>("Change2PermitDesignation", "Permit designation", "Change 2", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Change2MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Change2MonthYearDate", "Date", "Change 2", "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Change3Number { get; } =
        new ExchangePropertyDescription<string>("Change3Number", "Change number", "Change 3", "");

    public IExchangePropertyDescription<string> Change3SectionCount { get; } =
        new ExchangePropertyDescription<string>("Change3SectionCount", "Number of sections", "Change 3", "");

    public IExchangePropertyDescription<ChangeEntryKind> Change3EntryKind { get; } =
        new ExchangePropertyDescription<ChangeEntryKind>("Change3EntryKind", "Change entry kind", "Change 3", "");

    public IExchangePropertyDescription<string> Change3PermitDesignation { get; } =
        new ExchangePropertyDescription<string>("Change3PermitDesignation", "Permit designation", "Change 3", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Change3MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Change3MonthYearDate", "Date", "Change 3", "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Change slot 4 is the last. Its five descriptions mirror slots 1 to 3 with index 4 in key and
    /// group.
    /// </summary>
    public IExchangePropertyDescription<string> Change4Number { get; } =
        new ExchangePropertyDescription<string>("Change4Number", "Change number", "Change 4", "");

    public IExchangePropertyDescription<string> Change4SectionCount { get; } =
        new ExchangePropertyDescription<string>("Change4SectionCount", "Number of sections", "Change 4", "");

    public IExchangePropertyDescription<ChangeEntryKind> Change4EntryKind { get; } =
        new ExchangePropertyDescription<ChangeEntryKind>("Change4EntryKind", "Change entry kind", "Change 4", "");

    public IExchangePropertyDescription<string> Change4PermitDesignation { get; } =
        new ExchangePropertyDescription<string>("Change4PermitDesignation", "Permit designation", "Change 4", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Change4MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Change4MonthYearDate", "Date", "Change 4", "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Four approver slots follow, grouped Approver 1 to Approver 4, each with job position,
    /// surname and date. The position label here is Job position, while the participant slots use
    /// Work type.
    /// </summary>
    public IExchangePropertyDescription<string> Approver1Position { get; } =
        new ExchangePropertyDescription<string>("Approver1Position", "Job position", "Approver 1", "");

    public IExchangePropertyDescription<string> Approver1Surname { get; } =
        new ExchangePropertyDescription<string>("Approver1Surname", "Surname", "Approver 1", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Approver1MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Approver1MonthYearDate", "Date", "Approver 1", "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Approver2Position { get; } =
        new ExchangePropertyDescription<string>("Approver2Position", "Job position", "Approver 2", "");

    public IExchangePropertyDescription<string> Approver2Surname { get; } =
        new ExchangePropertyDescription<string>("Approver2Surname", "Surname", "Approver 2", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Approver2MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Approver2MonthYearDate", "Date", "Approver 2", "");
#pragma warning restore F001
#pragma warning restore FU002

    public IExchangePropertyDescription<string> Approver3Position { get; } =
        new ExchangePropertyDescription<string>("Approver3Position", "Job position", "Approver 3", "");

    public IExchangePropertyDescription<string> Approver3Surname { get; } =
        new ExchangePropertyDescription<string>("Approver3Surname", "Surname", "Approver 3", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Approver3MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Approver3MonthYearDate", "Date", "Approver 3", "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// Approver slot 4 closes the set of slot groups.
    /// </summary>
    public IExchangePropertyDescription<string> Approver4Position { get; } =
        new ExchangePropertyDescription<string>("Approver4Position", "Job position", "Approver 4", "");

    public IExchangePropertyDescription<string> Approver4Surname { get; } =
        new ExchangePropertyDescription<string>("Approver4Surname", "Surname", "Approver 4", "");

#pragma warning disable FU002 // Do not use nullable value types for properties/fields of KeyValue types
#pragma warning disable F001  // Event and property should be named correctly
    public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?> Approver4MonthYearDate { get; } =
        new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>?>("Approver4MonthYearDate", "Date", "Approver 4", "");
#pragma warning restore F001
#pragma warning restore FU002

    /// <summary>
    /// C# runs auto-property initializers before the constructor body, so every description above
    /// is already assigned when Initialize runs. A description moved into a constructor assignment
    /// placed after this call would still be null at that point.
    /// </summary>
    public AttachedDocumentDefinition() => Initialize();

    /// <summary>
    /// Returns the fixed caption Attached document, the same text as the header group. Being
    /// protected in a sealed class, it is reachable only from this class and its base.
    /// </summary>
    protected override string FamilyName => "Attached document";
}
