namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	using Eldeza.CommonValueObjects;
	using Eldeza.ModelsRepository.PredefinedFamilies;
	using Enums = Eldeza.ModelsRepository.PredefinedFamilies.Enums;

	/// <summary>
	/// Представляет лист задания на разработку документации с вспомогательными группами параметров
	/// </summary>
	public interface ISignedDocumentationSheetBase : IDocumentationSheet, IDocumentationSetView
	{
		/// <summary>
		/// Вид выполняемых работ (первый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant1WorkType",
			"WorkType",
			"ProjectParticipant1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant1WorkType
		{
			// The second attribute argument is a parameter name shared by all six participants,
			// and the third selects the group. Only the first argument is unique per property, so
			// copying a block to add a participant requires changing both the first and third
			// arguments.
			get;
		}

		/// <summary>
		/// Фамилия исполнителя документа (первый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant1Surname",
			"ParticipantSurname",
			"ProjectParticipant1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant1Surname
		{
			// Calculated surname of the first participant. It is read-only here, and the attribute
			// marks it as CalculatedOverridden.
			get;
		}

		/// <summary>
		/// Дата подписания документа (первый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant1Date",
			"ParticipantDate",
			"ProjectParticipant1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant1Date
		{
			// The date holds only a month and a year, and the wrapper allows it to be absent, so
			// callers must handle a missing value instead of a default date.
			get;
		}

		/// <summary>
		/// Вид выполняемых работ (второй участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant2WorkType",
			"WorkType",
			"ProjectParticipant2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant2WorkType
		{
			get;
		}

		/// <summary>
		/// Фамилия исполнителя документа (второй участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant2Surname",
			"ParticipantSurname",
			"ProjectParticipant2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant2Surname
		{
			get;
		}

		/// <summary>
		/// Дата подписания документа (второй участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant2Date",
			"ParticipantDate",
			"ProjectParticipant2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant2Date
		{
			get;
		}

		/// <summary>
		/// Вид выполняемых работ (третий участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant3WorkType",
			"WorkType",
			"ProjectParticipant3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant3WorkType
		{
			// Participant three is the first whose calculated value has a manual counterpart,
			// Participant3WorkTypeOverride, declared below.
			get;
		}

		/// <summary>
		/// Фамилия исполнителя документа (третий участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant3Surname",
			"ParticipantSurname",
			"ProjectParticipant3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant3Surname
		{
			get;
		}

		/// <summary>
		/// Дата подписания документа (третий участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant3Date",
			"ParticipantDate",
			"ProjectParticipant3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant3Date
		{
			get;
		}

		/// <summary>
		/// Вид выполняемых работ (четвертый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant4WorkType",
			"WorkType",
			"ProjectParticipant4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant4WorkType
		{
			get;
		}

		/// <summary>
		/// Фамилия исполнителя документа (четвертый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant4Surname",
			"ParticipantSurname",
			"ProjectParticipant4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant4Surname
		{
			get;
		}

		/// <summary>
		/// Дата подписания документа (четвертый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant4Date",
			"ParticipantDate",
			"ProjectParticipant4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant4Date
		{
			get;
		}

		/// <summary>
		/// Вид выполняемых работ (пятый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant5WorkType",
			"WorkType",
			"ProjectParticipant5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant5WorkType
		{
			get;
		}

		/// <summary>
		/// Фамилия исполнителя документа (пятый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant5Surname",
			"ParticipantSurname",
			"ProjectParticipant5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant5Surname
		{
			get;
		}

		/// <summary>
		/// Дата подписания документа (пятый участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant5Date",
			"ParticipantDate",
			"ProjectParticipant5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant5Date
		{
			get;
		}

		/// <summary>
		/// Вид выполняемых работ (шестой участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant6WorkType",
			"WorkType",
			"ProjectParticipant6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant6WorkType
		{
			get;
		}

		/// <summary>
		/// Фамилия исполнителя документа (шестой участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant6Surname",
			"ParticipantSurname",
			"ProjectParticipant6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant6Surname
		{
			get;
		}

		/// <summary>
		/// Дата подписания документа (шестой участник проекта)
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant6Date",
			"ParticipantDate",
			"ProjectParticipant6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant6Date
		{
			get;
		}

		/// <summary>
		/// Номер изменения (первое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change1Number",
			"ChangeNumber",
			"Change1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change1Number
		{
			// The change number is a string, so ordering and comparison are textual, not numeric.
			get;
		}

		/// <summary>
		/// Количество заменённых и дополнительных разделов (первое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change1SectionCount",
			"ChangeSectionCount",
			"Change1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change1SectionCount
		{
			// The section count is also a string rather than an integer, so it is not checked or
			// summed as a number by this interface.
			get;
		}

		/// <summary>
		/// Характер записи об изменении (первое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change1EntryKind",
			"ChangeEntryKind",
			"Change1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		ChangeEntryKind Change1EntryKind
		{
			// Unlike the other change fields, the entry kind is the ChangeEntryKind enum, so only
			// its defined values can appear here.
			get;
		}

		/// <summary>
		/// Обозначение документа с аннулированными листами (первое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change1PermitDesignation",
			"PermitDesignation",
			"Change1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change1PermitDesignation
		{
			// Designation of the document whose sheets were annulled by the first change.
			get;
		}

		/// <summary>
		/// Дата внесения изменения в ПОИД (первое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change1Date",
			"ChangeDate",
			"Change1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Change1Date
		{
			// Change dates share the MonthYearDate wrapper with participant and approver dates, so
			// they carry no day and may be absent.
			get;
		}

		/// <summary>
		/// Номер изменения (второе изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change2Number",
			"ChangeNumber",
			"Change2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change2Number
		{
			// The second change block repeats the first with group Change2. The parameter names
			// are the same across all four changes, so only the group distinguishes them.
			get;
		}

		/// <summary>
		/// Количество заменённых и дополнительных разделов (второе изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change2SectionCount",
			"ChangeSectionCount",
			"Change2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change2SectionCount
		{
			get;
		}

		/// <summary>
		/// Характер записи об изменении (второе изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change2EntryKind",
			"ChangeEntryKind",
			"Change2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		ChangeEntryKind Change2EntryKind
		{
			get;
		}

		/// <summary>
		/// Обозначение документа с аннулированными листами (второе изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change2PermitDesignation",
			"PermitDesignation",
			"Change2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change2PermitDesignation
		{
			get;
		}

		/// <summary>
		/// Дата внесения изменения в ПОИД (второе изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change2Date",
			"ChangeDate",
			"Change2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Change2Date
		{
			get;
		}

		/// <summary>
		/// Номер изменения (третье изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change3Number",
			"ChangeNumber",
			"Change3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change3Number
		{
			// Third change block, group Change3.
			get;
		}

		/// <summary>
		/// Количество заменённых и дополнительных разделов (третье изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change3SectionCount",
			"ChangeSectionCount",
			"Change3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change3SectionCount
		{
			get;
		}

		/// <summary>
		/// Характер записи об изменении (третье изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change3EntryKind",
			"ChangeEntryKind",
			"Change3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		ChangeEntryKind Change3EntryKind
		{
			get;
		}

		/// <summary>
		/// Обозначение документа с аннулированными листами (третье изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change3PermitDesignation",
			"PermitDesignation",
			"Change3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change3PermitDesignation
		{
			get;
		}

		/// <summary>
		/// Дата внесения изменения в ПОИД (третье изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change3Date",
			"ChangeDate",
			"Change3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Change3Date
		{
			get;
		}

		/// <summary>
		/// Номер изменения (четвертое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change4Number",
			"ChangeNumber",
			"Change4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change4Number
		{
			// Fourth and last change block. Nothing in this interface provides a fifth change
			// record.
			get;
		}

		/// <summary>
		/// Количество заменённых и дополнительных разделов (четвертое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change4SectionCount",
			"ChangeSectionCount",
			"Change4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change4SectionCount
		{
			get;
		}

		/// <summary>
		/// Характер записи об изменении (четвертое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change4EntryKind",
			"ChangeEntryKind",
			"Change4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		ChangeEntryKind Change4EntryKind
		{
			get;
		}

		/// <summary>
		/// Обозначение документа с аннулированными листами (четвертое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change4PermitDesignation",
			"PermitDesignation",
			"Change4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Change4PermitDesignation
		{
			get;
		}

		/// <summary>
		/// Дата внесения изменения в ПОИД (четвертое изменение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Change4Date",
			"ChangeDate",
			"Change4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Change4Date
		{
			get;
		}

		/// <summary>
		/// Должность лица, утвердившего документ (первое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver1Position",
			"JobPosition",
			"Approver1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver1Position
		{
			// Approver blocks use JobPosition rather than WorkType. Each of the eight approvers
			// has a position, a surname and a date in its own Approver group.
			get;
		}

		/// <summary>
		/// Фамилия лица, утвердившего документ (первое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver1Surname",
			"ApproverSurname",
			"Approver1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver1Surname
		{
			// Approver surnames use the ApproverSurname parameter name, kept separate from
			// ParticipantSurname.
			get;
		}

		/// <summary>
		/// Дата утверждения документа (первое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver1Date",
			"ApproverDate",
			"Approver1",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Approver1Date
		{
			// The first approver's approval date is month and year only and may be absent.
			get;
		}

		/// <summary>
		/// Должность лица, утвердившего документ (второе утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver2Position",
			"JobPosition",
			"Approver2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver2Position
		{
			// Approvers two to eight repeat the first block, with only the group and property
			// names changing.
			get;
		}

		/// <summary>
		/// Фамилия лица, утвердившего документ (второе утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver2Surname",
			"ApproverSurname",
			"Approver2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver2Surname
		{
			get;
		}

		/// <summary>
		/// Дата утверждения документа (второе утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver2Date",
			"ApproverDate",
			"Approver2",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Approver2Date
		{
			get;
		}

		/// <summary>
		/// Должность лица, утвердившего документ (третье утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver3Position",
			"JobPosition",
			"Approver3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver3Position
		{
			get;
		}

		/// <summary>
		/// Фамилия лица, утвердившего документ (третье утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver3Surname",
			"ApproverSurname",
			"Approver3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver3Surname
		{
			get;
		}

		/// <summary>
		/// Дата утверждения документа (третье утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver3Date",
			"ApproverDate",
			"Approver3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Approver3Date
		{
			get;
		}

		/// <summary>
		/// Должность лица, утвердившего документ (четвертое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver4Position",
			"JobPosition",
			"Approver4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver4Position
		{
			get;
		}

		/// <summary>
		/// Фамилия лица, утвердившего документ (четвертое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver4Surname",
			"ApproverSurname",
			"Approver4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver4Surname
		{
			get;
		}

		/// <summary>
		/// Дата утверждения документа (четвертое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver4Date",
			"ApproverDate",
			"Approver4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Approver4Date
		{
			get;
		}

		/// <summary>
		/// Должность лица, утвердившего документ (пятое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver5Position",
			"JobPosition",
			"Approver5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver5Position
		{
			get;
		}

		/// <summary>
		/// Фамилия лица, утвердившего документ (пятое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver5Surname",
			"ApproverSurname",
			"Approver5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver5Surname
		{
			get;
		}

		/// <summary>
		/// Дата утверждения документа (пятое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver5Date",
			"ApproverDate",
			"Approver5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Approver5Date
		{
			get;
		}

		/// <summary>
		/// Должность лица, утвердившего документ (шестое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver6Position",
			"JobPosition",
			"Approver6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver6Position
		{
			get;
		}

		/// <summary>
		/// Фамилия лица, утвердившего документ (шестое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver6Surname",
			"ApproverSurname",
			"Approver6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver6Surname
		{
			get;
		}

		/// <summary>
		/// Дата утверждения документа (шестое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver6Date",
			"ApproverDate",
			"Approver6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Approver6Date
		{
			get;
		}

		/// <summary>
		/// Должность лица, утвердившего документ (седьмое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver7Position",
			"JobPosition",
			"Approver7",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver7Position
		{
			get;
		}

		/// <summary>
		/// Фамилия лица, утвердившего документ (седьмое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver7Surname",
			"ApproverSurname",
			"Approver7",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver7Surname
		{
			get;
		}

		/// <summary>
		/// Дата утверждения документа (седьмое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver7Date",
			"ApproverDate",
			"Approver7",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Approver7Date
		{
			get;
		}

		/// <summary>
		/// Должность лица, утвердившего документ (восьмое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver8Position",
			"JobPosition",
			"Approver8",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver8Position
		{
			get;
		}

		/// <summary>
		/// Фамилия лица, утвердившего документ (восьмое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver8Surname",
			"ApproverSurname",
			"Approver8",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Approver8Surname
		{
			get;
		}

		/// <summary>
		/// Дата утверждения документа (восьмое утверждение)
		/// </summary>
		[FamilyPropertyAttribute(
			"Approver8Date",
			"ApproverDate",
			"Approver8",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Approver8Date
		{
			// The eighth approver is the last approver block, and approvers have no manual
			// override fields.
			get;
		}

		/// <summary>
		/// Переопределение (третий участник проекта) - Вид выполняемых работ
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant3WorkTypeOverride",
			"ManualWorkType",
			"ProjectParticipant3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant3WorkTypeOverride
		{
			// This override for participant three is the only one of the participant fields whose
			// edit mode is Editabled rather than CalculatedOverridden. Its shared parameter name,
			// ManualWorkType, is distinct from WorkType, so the manual value and the calculated
			// Participant3WorkType are separate properties in the same ProjectParticipant3 group.
			get;
		}

		/// <summary>
		/// Переопределение (третий участник проекта) - Фамилия исполнителя документа
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant3SurnameOverride",
			"ManualParticipantSurname",
			"ProjectParticipant3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant3SurnameOverride
		{
			// Manual surname for participant three. It uses the ManualParticipantSurname parameter
			// name, so it never collides with the calculated ParticipantSurname in the same group.
			get;
		}

		/// <summary>
		/// Переопределение (третий участник проекта) - Дата подписания документа
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant3DateOverride",
			"ManualParticipantDate",
			"ProjectParticipant3",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant3DateOverride
		{
			// Manual date for participant three. Like the calculated date it is wrapped in
			// NullableWrapperOfStruct, so an unset override has to be told apart from a set month
			// and year.
			get;
		}

		/// <summary>
		/// Переопределение (четвертый участник проекта) - Вид выполняемых работ
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant4WorkTypeOverride",
			"ManualWorkType",
			"ProjectParticipant4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant4WorkTypeOverride
		{
			// Participants one and two have no override fields; manual values exist only for
			// groups three to six. Adding an override for the first two participants means adding
			// all three properties with their own Manual parameter names.
			get;
		}

		/// <summary>
		/// Переопределение (четвертый участник проекта) - Фамилия исполнителя документа
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant4SurnameOverride",
			"ManualParticipantSurname",
			"ProjectParticipant4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant4SurnameOverride
		{
			// Manual surname for participant four. It follows the same naming scheme as
			// participant three, with the group name alone telling the participants apart.
			get;
		}

		/// <summary>
		/// Переопределение (четвертый участник проекта) - Дата подписания документа
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant4DateOverride",
			"ManualParticipantDate",
			"ProjectParticipant4",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant4DateOverride
		{
			// Manual signing date for participant four. It may be empty independently of the
			// calculated Participant4Date.
			get;
		}

		/// <summary>
		/// Переопределение (пятый участник проекта) - Вид выполняемых работ
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant5WorkTypeOverride",
			"ManualWorkType",
			"ProjectParticipant5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant5WorkTypeOverride
		{
			// Manual work type for participant five. The group name ProjectParticipant5 must match
			// the calculated fields of the same participant.
			get;
		}

		/// <summary>
		/// Переопределение (пятый участник проекта) - Фамилия исполнителя документа
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant5SurnameOverride",
			"ManualParticipantSurname",
			"ProjectParticipant5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant5SurnameOverride
		{
			// Manual surname for participant five.
			get;
		}

		/// <summary>
		/// Переопределение (пятый участник проекта) - Дата подписания документа
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant5DateOverride",
			"ManualParticipantDate",
			"ProjectParticipant5",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant5DateOverride
		{
			// Manual signing date for participant five.
			get;
		}

		/// <summary>
		/// Переопределение (шестой участник проекта) - Вид выполняемых работ
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant6WorkTypeOverride",
			"ManualWorkType",
			"ProjectParticipant6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant6WorkTypeOverride
		{
			// Manual work type for participant six, the last participant that has override fields.
			get;
		}

		/// <summary>
		/// Переопределение (шестой участник проекта) - Фамилия исполнителя документа
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant6SurnameOverride",
			"ManualParticipantSurname",
			"ProjectParticipant6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		string Participant6SurnameOverride
		{
			// Manual surname for participant six.
			get;
		}

		/// <summary>
		/// Переопределение (шестой участник проекта) - Дата подписания документа
		/// </summary>
		[FamilyPropertyAttribute(
			"Participant6DateOverride",
			"ManualParticipantDate",
			"ProjectParticipant6",
			Enums.PropertyEditMode.Editable,
			null,
			LockState.AlwaysLock,
			null)]
		NullableWrapperOfStruct<MonthYearDate> Participant6DateOverride
		{
			// Manual signing date for participant six. Any new override must repeat this attribute
			// layout: property name, Manual parameter name, participant group, then Editabled.
			get;
		}
	}
}
