using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System.Linq.Expressions;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    /// <summary>
    /// Main set document definition
    /// </summary>
    [FamilyDefinitionId("7abe44dc-f660-448f-99a7-c4256be21e25")]
    public sealed class MainSetDocumentDefinition : FamilyDefinitionBase
    {
        /// <summary>
        /// Document title
        /// </summary>
        /// <value>Document title</value>
        /// <remarks>Document title</remarks>
        public IExchangePropertyDescription<string> Title { get; } = new ExchangePropertyDescription<string>("Title", "Document title", "Main set document", "");

        /// <summary>
        /// Document number
        /// </summary>
        /// <value>Document number</value>
        /// <remarks>Document number</remarks>
        public IExchangePropertyDescription<string> Number { get; } = new ExchangePropertyDescription<string>("Number", "Document number", "Main set document", "");

        /// <summary>
        /// Designation
        /// </summary>
        /// <value>Designation</value>
        /// <remarks>Designation</remarks>
        public IExchangePropertyDescription<string> Designation { get; } = new ExchangePropertyDescription<string>("Designation", "Designation", "Main set document", "");

        /// <summary>
        /// Note
        /// </summary>
        /// <value>Note</value>
        /// <remarks>Note</remarks>
        public IExchangePropertyDescription<string> Note { get; } = new ExchangePropertyDescription<string>("Note", "Note", "Main set document", "");

        /// <summary>
        /// Sheet auto number key
        /// </summary>
        /// <value>Auto number key</value>
        /// <remarks>Auto number key</remarks>
        public IExchangePropertyDescription<InstanceId> AutoNumberKey { get; } = new ExchangePropertyDescription<InstanceId>("AutoNumberKey", "Sheet auto number key", "Sheet numbering", "");

        /// <summary>
        /// Manual sheet number
        /// </summary>
        /// <value>Manual number</value>
        /// <remarks>Manual number</remarks>
        public IExchangePropertyDescription<string> ManualNumber { get; } = new ExchangePropertyDescription<string>("ManualNumber", "Manual sheet number", "Sheet numbering", "");

        /// <summary>
        /// Work type
        /// </summary>
        /// <value>Work type 1</value>
        /// <remarks>Drawing authorship type</remarks>
        public IExchangePropertyDescription<string> Participant1WorkType { get; } = new ExchangePropertyDescription<string>("Participant1WorkType", "Work type", "Project participant 1", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 1</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Participant1Surname { get; } = new ExchangePropertyDescription<string>("Participant1Surname", "Surname", "Project participant 1", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 1</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Participant1MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Participant1MonthYearDate", "Date", "Project participant 1", "");

        /// <summary>
        /// Work type
        /// </summary>
        /// <value>Work type 2</value>
        /// <remarks>Drawing authorship type</remarks>
        public IExchangePropertyDescription<string> Participant2WorkType { get; } = new ExchangePropertyDescription<string>("Participant2WorkType", "Work type", "Project participant 2", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 2</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Participant2Surname { get; } = new ExchangePropertyDescription<string>("Participant2Surname", "Surname", "Project participant 2", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 2</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Participant2MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Participant2MonthYearDate", "Date", "Project participant 2", "");

        /// <summary>
        /// Work type
        /// </summary>
        /// <value>Work type 3</value>
        /// <remarks>Drawing authorship type</remarks>
        public IExchangePropertyDescription<string> Participant3WorkType { get; } = new ExchangePropertyDescription<string>("Participant3WorkType", "Work type", "Project participant 3", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 3</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Participant3Surname { get; } = new ExchangePropertyDescription<string>("Participant3Surname", "Surname", "Project participant 3", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 3</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Participant3MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Participant3MonthYearDate", "Date", "Project participant 3", "");

        /// <summary>
        /// Work type
        /// </summary>
        /// <value>Work type 4</value>
        /// <remarks>Drawing authorship type</remarks>
        public IExchangePropertyDescription<string> Participant4WorkType { get; } = new ExchangePropertyDescription<string>("Participant4WorkType", "Work type", "Project participant 4", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 4</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Participant4Surname { get; } = new ExchangePropertyDescription<string>("Participant4Surname", "Surname", "Project participant 4", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 4</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Participant4MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Participant4MonthYearDate", "Date", "Project participant 4", "");

        /// <summary>
        /// Work type
        /// </summary>
        /// <value>Work type 5</value>
        /// <remarks>Drawing authorship type</remarks>
        public IExchangePropertyDescription<string> Participant5WorkType { get; } = new ExchangePropertyDescription<string>("Participant5WorkType", "Work type", "Project participant 5", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 5</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Participant5Surname { get; } = new ExchangePropertyDescription<string>("Participant5Surname", "Surname", "Project participant 5", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 5</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Participant5MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Participant5MonthYearDate", "Date", "Project participant 5", "");

        /// <summary>
        /// Work type
        /// </summary>
        /// <value>Work type 6</value>
        /// <remarks>Drawing authorship type</remarks>
        public IExchangePropertyDescription<string> Participant6WorkType { get; } = new ExchangePropertyDescription<string>("Participant6WorkType", "Work type", "Project participant 6", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 6</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Participant6Surname { get; } = new ExchangePropertyDescription<string>("Participant6Surname", "Surname", "Project participant 6", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 6</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Participant6MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Participant6MonthYearDate", "Date", "Project participant 6", "");

        /// <summary>
        /// Change number 1
        /// </summary>
        /// <value>Number</value>
        /// <remarks>Number</remarks>
        public IExchangePropertyDescription<string> Change1Number { get; } = new ExchangePropertyDescription<string>("Change1Number", "Change number", "Change 1", "");

        /// <summary>
        /// Number of sections
        /// </summary>
        /// <value>Number of sections</value>
        /// <remarks>Number of sections</remarks>
        public IExchangePropertyDescription<string> Change1SectionCount { get; } = new ExchangePropertyDescription<string>("Change1SectionCount", "Number of sections", "Change 1", "");

        /// <summary>
        /// Change kind
        /// </summary>
        /// <value>Change entry kind</value>
        /// <remarks>Change entry kind</remarks>
        public IExchangePropertyDescription<ChangeEntryKind> Change1EntryKind { get; } = new ExchangePropertyDescription<ChangeEntryKind>("Change1EntryKind", "Change entry kind", "Change 1", "");

        /// <summary>
        /// Permit designation
        /// </summary>
        /// <value>Permit designation</value>
        /// <remarks>Permit designation</remarks>
        public IExchangePropertyDescription<string> Change1PermitDesignation { get; } = new ExchangePropertyDescription<string>("Change1PermitDesignation", "Permit designation", "Change 1", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 1</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Change1MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Change1MonthYearDate", "Date", "Change 1", "");

        /// <summary>
        /// Change number 2
        /// </summary>
        /// <value>Number</value>
        /// <remarks>Number</remarks>
        public IExchangePropertyDescription<string> Change2Number { get; } = new ExchangePropertyDescription<string>("Change2Number", "Change number", "Change 2", "");

        /// <summary>
        /// Number of sections
        /// </summary>
        /// <value>Number of sections</value>
        /// <remarks>Number of sections</remarks>
        public IExchangePropertyDescription<string> Change2SectionCount { get; } = new ExchangePropertyDescription<string>("Change2SectionCount", "Number of sections", "Change 2", "");

        /// <summary>
        /// Change kind
        /// </summary>
        /// <value>Change entry kind</value>
        /// <remarks>Change entry kind</remarks>
        public IExchangePropertyDescription<ChangeEntryKind> Change2EntryKind { get; } = new ExchangePropertyDescription<ChangeEntryKind>("Change2EntryKind", "Change entry kind", "Change 2", "");

        /// <summary>
        /// Permit designation
        /// </summary>
        /// <value>Permit designation</value>
        /// <remarks>Permit designation</remarks>
        public IExchangePropertyDescription<string> Change2PermitDesignation { get; } = new ExchangePropertyDescription<string>("Change2PermitDesignation", "Permit designation", "Change 2", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 2</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Change2MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Change2MonthYearDate", "Date", "Change 2", "");

        /// <summary>
        /// Change number 3
        /// </summary>
        /// <value>Number</value>
        /// <remarks>Number</remarks>
        public IExchangePropertyDescription<string> Change3Number { get; } = new ExchangePropertyDescription<string>("Change3Number", "Change number", "Change 3", "");

        /// <summary>
        /// Number of sections
        /// </summary>
        /// <value>Number of sections</value>
        /// <remarks>Number of sections</remarks>
        public IExchangePropertyDescription<string> Change3SectionCount { get; } = new ExchangePropertyDescription<string>("Change3SectionCount", "Number of sections", "Change 3", "");

        /// <summary>
        /// Change kind
        /// </summary>
        /// <value>Change entry kind</value>
        /// <remarks>Change entry kind</remarks>
        public IExchangePropertyDescription<ChangeEntryKind> Change3EntryKind { get; } = new ExchangePropertyDescription<ChangeEntryKind>("Change3EntryKind", "Change entry kind", "Change 3", "");

        /// <summary>
        /// Permit designation
        /// </summary>
        /// <value>Permit designation</value>
        /// <remarks>Permit designation</remarks>
        public IExchangePropertyDescription<string> Change3PermitDesignation { get; } = new ExchangePropertyDescription<string>("Change3PermitDesignation", "Permit designation", "Change 3", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 3</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Change3MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Change3MonthYearDate", "Date", "Change 3", "");

        /// <summary>
        /// Change number 4
        /// </summary>
        /// <value>Number</value>
        /// <remarks>Number</remarks>
        public IExchangePropertyDescription<string> Change4Number { get; } = new ExchangePropertyDescription<string>("Change4Number", "Change number", "Change 4", "");

        /// <summary>
        /// Number of sections
        /// </summary>
        /// <value>Number of sections</value>
        /// <remarks>Number of sections</remarks>
        public IExchangePropertyDescription<string> Change4SectionCount { get; } = new ExchangePropertyDescription<string>("Change4SectionCount", "Number of sections", "Change 4", "");

        /// <summary>
        /// Change kind
        /// </summary>
        /// <value>Change entry kind</value>
        /// <remarks>Change entry kind</remarks>
        public IExchangePropertyDescription<ChangeEntryKind> Change4EntryKind { get; } = new ExchangePropertyDescription<ChangeEntryKind>("Change4EntryKind", "Change entry kind", "Change 4", "");

        /// <summary>
        /// Permit designation
        /// </summary>
        /// <value>Permit designation</value>
        /// <remarks>Permit designation</remarks>
        public IExchangePropertyDescription<string> Change4PermitDesignation { get; } = new ExchangePropertyDescription<string>("Change4PermitDesignation", "Permit designation", "Change 4", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 4</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Change4MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Change4MonthYearDate", "Date", "Change 4", "");

        /// <summary>
        /// Job position
        /// </summary>
        /// <value>Approver 1 job position</value>
        /// <remarks>Work position</remarks>
        public IExchangePropertyDescription<string> Approver1Position { get; } = new ExchangePropertyDescription<string>("Approver1Position", "Job position", "Approver 1", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 1</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Approver1Surname { get; } = new ExchangePropertyDescription<string>("Approver1Surname", "Surname", "Approver 1", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 1</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Approver1MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Approver1MonthYearDate", "Date", "Approver 1", "");

        /// <summary>
        /// Job position
        /// </summary>
        /// <value>Approver 2 job position</value>
        /// <remarks>Work position</remarks>
        public IExchangePropertyDescription<string> Approver2Position { get; } = new ExchangePropertyDescription<string>("Approver2Position", "Job position", "Approver 2", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 2</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Approver2Surname { get; } = new ExchangePropertyDescription<string>("Approver2Surname", "Surname", "Approver 2", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 2</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Approver2MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Approver2MonthYearDate", "Date", "Approver 2", "");

        /// <summary>
        /// Job position
        /// </summary>
        /// <value>Approver 3 job position</value>
        /// <remarks>Work position</remarks>
        public IExchangePropertyDescription<string> Approver3Position { get; } = new ExchangePropertyDescription<string>("Approver3Position", "Job position", "Approver 3", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 3</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Approver3Surname { get; } = new ExchangePropertyDescription<string>("Approver3Surname", "Surname", "Approver 3", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 3</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Approver3MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Approver3MonthYearDate", "Date", "Approver 3", "");

        /// <summary>
        /// Job position
        /// </summary>
        /// <value>Approver 4 job position</value>
        /// <remarks>Work position</remarks>
        public IExchangePropertyDescription<string> Approver4Position { get; } = new ExchangePropertyDescription<string>("Approver4Position", "Job position", "Approver 4", "");

        /// <summary>
        /// Surname
        /// </summary>
        /// <value>Surname 4</value>
        /// <remarks>Surname</remarks>
        public IExchangePropertyDescription<string> Approver4Surname { get; } = new ExchangePropertyDescription<string>("Approver4Surname", "Surname", "Approver 4", "");

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date 4</value>
        /// <remarks>Date</remarks>
        public IExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>> Approver4MonthYearDate { get; } = new ExchangePropertyDescription<NullableWrapperOfStruct<MonthYearDate>>("Approver4MonthYearDate", "Date", "Approver 4", "");

        /// <summary>
        /// Инициализировать параметры
        /// </summary>
        public MainSetDocumentDefinition()
        {
            // C# runs every auto-property initializer in this class before the constructor body,
            // so all the descriptions below already exist when Initialize is called. They are the
            // document fields, the sheet numbering, participants 1 to 6, changes 1 to 4 and
            // approvers 1 to 4. Each repeated slot is its own property with a numbered exchange
            // name, such as "Participant3Surname" or "Change2EntryKind", and a numbered group. A
            // fixed count follows from that: for example, six participants times three fields
            // gives 18 properties, four changes times five fields gives 20, and four approvers
            // times three fields gives 12. Adding a seventh participant means declaring three more
            // properties and keeping the naming consistent with the rest. All date fields use
            // NullableWrapperOfStruct<MonthYearDate>, so a date can be left empty. The section
            // count is exchanged as a string, not a number. Every instance builds its own set of
            // descriptions when it is created.
            Initialize();
        }

        /// <summary>
        /// Family name
        /// </summary>
        protected override string FamilyName => "Main set document";
    }
}
