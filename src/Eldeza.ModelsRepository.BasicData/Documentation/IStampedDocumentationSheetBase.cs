namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    using Eldeza.CommonValueObjects;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

    /// <summary>
    /// Базовый интерфейс для стандартных указателей на подсемейство документации, сохраняемое с таблицей
    /// </summary>
    public interface IStampedDocumentationSheetBase : IDocumentationSheet
    {
        #region Класс 1

        /// <summary>
        /// Вид работ 1
        /// </summary>
        [FamilyProperty("Participant1WorkType",
            "WorkType",
            "ProjectParticipant1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant1WorkType { get; }

        /// <summary>
        /// Фамилия 1
        /// </summary>
        [FamilyProperty("Participant1Surname",
            "Surname",
            "ProjectParticipant1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant1Surname { get; }

        /// <summary>
        /// Дата 1
        /// </summary>
        [FamilyProperty("Participant1MonthYearDate",
            "Date",
            "ProjectParticipant1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Participant1Date { get; }

        #endregion //Класс 1

        #region Класс 2

        /// <summary>
        /// Вид работ 2
        /// </summary>
        [FamilyProperty("Participant2WorkType",
            "WorkType",
            "ProjectParticipant2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant2WorkType { get; }

        /// <summary>
        /// Фамилия 2
        /// </summary>
        [FamilyProperty("Participant2Surname",
            "Surname",
            "ProjectParticipant2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant2Surname { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Participant2MonthYearDate",
            "Date",
            "ProjectParticipant2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Participant2Date { get; }

        #endregion //Класс 2

        #region Класс 3

        /// <summary>
        /// Вид работ 3
        /// </summary>
        [FamilyProperty("Participant3WorkType",
            "WorkType",
            "ProjectParticipant3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant3WorkType { get; }

        /// <summary>
        /// Фамилия 3
        /// </summary>
        [FamilyProperty("Participant3Surname",
            "Surname",
            "ProjectParticipant3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant3Surname { get; }
        
        /// <summary>
        /// Дата 3
        /// </summary>
        [FamilyProperty("Participant3MonthYearDate",
            "Date",
            "ProjectParticipant3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Participant3Date { get; }

        #endregion //Класс 3

        #region Класс 4

        /// <summary>
        /// Вид работ 4
        /// </summary>
        [FamilyProperty("Participant4WorkType",
            "WorkType",
            "ProjectParticipant4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant4WorkType { get; }

        /// <summary>
        /// Фамилия 4
        /// </summary>
        [FamilyProperty("Participant4Surname",
            "Surname",
            "ProjectParticipant4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant4Surname { get; }
        
        /// <summary>
        /// Дата 4
        /// </summary>
        [FamilyProperty("Participant4MonthYearDate",
            "Date",
            "ProjectParticipant4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Participant4Date { get; }

        #endregion //Класс 4

        #region Класс 5

        /// <summary>
        /// Вид работ 5
        /// </summary>
        [FamilyProperty("Participant5WorkType",
            "WorkType",
            "ProjectParticipant5",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant5WorkType { get; }

        /// <summary>
        /// Фамилия 5
        /// </summary>
        [FamilyProperty("Participant5Surname",
            "Surname",
            "ProjectParticipant5",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant5Surname { get; }
        
        /// <summary>
        /// Дата 5
        /// </summary>
        [FamilyProperty("Participant5MonthYearDate",
            "Date",
            "ProjectParticipant5",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Participant5Date { get; }

        #endregion //Класс 5

        #region Класс 6

        /// <summary>
        /// Вид работ 6
        /// </summary>
        [FamilyProperty("Participant6WorkType",
            "WorkType",
            "ProjectParticipant6",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant6WorkType { get; }

        /// <summary>
        /// Фамилия 6
        /// </summary>
        [FamilyProperty("Participant6Surname",
            "Surname",
            "ProjectParticipant6",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Participant6Surname { get; }

        /// <summary>
        /// Дата 6
        /// </summary>
        [FamilyProperty("Participant6MonthYearDate",
            "Date",
            "ProjectParticipant6",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Participant6Date { get; }

        #endregion //Класс 6

        #region Изменение 1

        /// <summary>
        /// Номер
        /// </summary>
        [FamilyProperty("Change1Number",
            "ChangeNumber",
            "Change1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change1Number { get; }

        /// <summary>
        /// Число листов
        /// </summary>
        [FamilyProperty("Change1SectionCount",
            "ChangeSectionCount",
            "Change1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change1SectionCount { get; }

        /// <summary>
        /// Вид записи
        /// </summary>
        [FamilyProperty("Change1EntryKind",
            "ChangeEntryKind",
            "Change1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        ChangeEntryKind Change1EntryKind { get; }

        /// <summary>
        /// Номер документа
        /// </summary>
        [FamilyProperty("Change1PermitDesignation",
            "PermitDesignation",
            "Change1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change1PermitDesignation { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Change1MonthYearDate",
            "Date",
            "Change1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Change1Date { get; }

        #endregion //Изменение 1

        #region Изменение 2

        /// <summary>
        /// Номер 2
        /// </summary>
        [FamilyProperty("Change2Number",
            "ChangeNumber",
            "Change2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change2Number { get; }

        /// <summary>
        /// Число листов
        /// </summary>
        [FamilyProperty("Change2SectionCount",
            "ChangeSectionCount",
            "Change2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change2SectionCount { get; }

        /// <summary>
        /// Вид записи
        /// </summary>
        [FamilyProperty("Change2EntryKind",
            "ChangeEntryKind",
            "Change2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        ChangeEntryKind Change2EntryKind { get; }

        /// <summary>
        /// Номер документа
        /// </summary>
        [FamilyProperty("Change2PermitDesignation",
            "PermitDesignation",
            "Change2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change2PermitDesignation { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Change2MonthYearDate",
            "Date",
            "Change2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Change2Date { get; }

        #endregion //Изменение 2

        #region Изменение 3

        /// <summary>
        /// Номер
        /// </summary>
        [FamilyProperty("Change3Number",
            "ChangeNumber",
            "Change3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change3Number { get; }

        /// <summary>
        /// Число листов
        /// </summary>
        [FamilyProperty("Change3SectionCount",
            "ChangeSectionCount",
            "Change3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change3SectionCount { get; }

        /// <summary>
        /// Вид записи
        /// </summary>
        [FamilyProperty("Change3EntryKind",
            "ChangeEntryKind",
            "Change3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        ChangeEntryKind Change3EntryKind { get; }

        /// <summary>
        /// Номер документа
        /// </summary>
        [FamilyProperty("Change3PermitDesignation",
            "PermitDesignation",
            "Change3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change3PermitDesignation { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Change3MonthYearDate",
           "Date",
           "Change3",
           PropertyEditMode.Editable,
           null,
           LockState.AlwaysLock,
           null)]
        NullableWrapperOfStruct<MonthYearDate> Change3Date { get; }

        #endregion //Изменение 3

        #region Изменение 4

        /// <summary>
        /// Номер
        /// </summary>
        [FamilyProperty("Change4Number",
            "ChangeNumber",
            "Change4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change4Number { get; }

        /// <summary>
        /// Число листов
        /// </summary>
        [FamilyProperty("Change4SectionCount",
            "ChangeSectionCount",
            "Change4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change4SectionCount { get; }

        /// <summary>
        /// Вид записи
        /// </summary>
        [FamilyProperty("Change4EntryKind",
            "ChangeEntryKind",
            "Change4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        ChangeEntryKind Change4EntryKind { get; }

        /// <summary>
        /// Номер документа
        /// </summary>
        [FamilyProperty("Change4PermitDesignation",
            "PermitDesignation",
            "Change4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Change4PermitDesignation { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Change4MonthYearDate",
           "Date",
           "Change4",
           PropertyEditMode.Editable,
           null,
           LockState.AlwaysLock,
           null)]
        NullableWrapperOfStruct<MonthYearDate> Change4Date { get; }

        #endregion //Изменение 4

        #region Утвердил 1

        /// <summary>
        /// Должность
        /// </summary>
        [FamilyProperty("Approver1Position",
            "JobPosition",
            "Approver1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Approver1Position { get; }

        /// <summary>
        /// Фамилия
        /// </summary>
        [FamilyProperty("Approver1Surname",
            "Surname",
            "Approver1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Approver1Surname { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Approver1MonthYearDate",
            "Date",
            "Approver1",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Approver1Date { get; }

        #endregion //Утвердил 1

        #region Утвердил 2

        /// <summary>
        /// Должность
        /// </summary>
        [FamilyProperty("Approver2Position",
            "JobPosition",
            "Approver2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Approver2Position { get; }

        /// <summary>
        /// Фамилия
        /// </summary>
        [FamilyProperty("Approver2Surname",
            "Surname",
            "Approver2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Approver2Surname { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Approver2MonthYearDate",
            "Date",
            "Approver2",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Approver2Date { get; }

        #endregion //Утвердил 2

        #region Утвердил 3

        /// <summary>
        /// Должность
        /// </summary>
        [FamilyProperty("Approver3Position",
            "JobPosition",
            "Approver3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Approver3Position { get; }

        /// <summary>
        /// Фамилия
        /// </summary>
        [FamilyProperty("Approver3Surname",
            "Surname",
            "Approver3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Approver3Surname { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Approver3MonthYearDate",
            "Date",
            "Approver3",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Approver3Date { get; }

        #endregion //Утвердил 3

        #region Утвердил 4

        /// <summary>
        /// Должность
        /// </summary>
        [FamilyProperty("Approver4Position",
            "JobPosition",
            "Approver4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Approver4Position { get; }

        /// <summary>
        /// Фамилия
        /// </summary>
        [FamilyProperty("Approver4Surname",
            "Surname",
            "Approver4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        string Approver4Surname { get; }

        /// <summary>
        /// Дата
        /// </summary>
        [FamilyProperty("Approver4MonthYearDate",
            "Date",
            "Approver4",
            PropertyEditMode.Editable,
            null,
            LockState.AlwaysLock,
            null)]
        NullableWrapperOfStruct<MonthYearDate> Approver4Date { get; }

        #endregion //Утвердил 4
    }
}
