/*
 * Declares the stamp family facade IStamp, the enumerations its properties use, and two plain
 * enumerations, StampRole and SheetStampViolationKind. Each enum that backs a family property
 * carries a DataEnum identifier and a LocalizeEnum link to the Strings resources. Each of its
 * members carries an explicit constant number and a resource key for its display text.
 * StampTitleBlockForm links each form to a StampRole through StampFormRole, so a stamp's role can
 * be read from its form's attribute rather than from a separate setting. IStamp exposes the stamp
 * settings as family properties grouped under the StampName family name.
 */
using System;
using Eldeza.DataEnum;
using Eldeza.DataStream;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	/// <summary>
	/// Members 0 to 9 pair each single sheet size from A4 to A0 with portrait and landscape, and
	/// members 10 to 28 use the size-times-count names. Each number in DataEnumConstantName is
	/// written out explicitly rather than taken from the member's position, though here the numbers
	/// happen to run in declaration order from 0 to 28.
	/// </summary>
	[DataEnum("7E19957F-5B90-4ABE-8F25-5F6A066FA209", true)]
	[LocalizeEnum(typeof(Strings), "StampFrameFormat")]
	public enum StampFrameFormat
	{
		[DataEnumConstantName(0), LocalizeEnumMember("StampFrameFormatA4Portrait", default(LocalizeMode))]
		A4Portrait,

		[DataEnumConstantName(1), LocalizeEnumMember("StampFrameFormatA4Landscape", default(LocalizeMode))]
		A4Landscape,

		[DataEnumConstantName(2), LocalizeEnumMember("StampFrameFormatA3Portrait", default(LocalizeMode))]
		A3Portrait,

		[DataEnumConstantName(3), LocalizeEnumMember("StampFrameFormatA3Landscape", default(LocalizeMode))]
		A3Landscape,

		[DataEnumConstantName(4), LocalizeEnumMember("StampFrameFormatA2Portrait", default(LocalizeMode))]
		A2Portrait,

		[DataEnumConstantName(5), LocalizeEnumMember("StampFrameFormatA2Landscape", default(LocalizeMode))]
		A2Landscape,

		[DataEnumConstantName(6), LocalizeEnumMember("StampFrameFormatA1Portrait", default(LocalizeMode))]
		A1Portrait,

		[DataEnumConstantName(7), LocalizeEnumMember("StampFrameFormatA1Landscape", default(LocalizeMode))]
		A1Landscape,

		[DataEnumConstantName(8), LocalizeEnumMember("StampFrameFormatA0Portrait", default(LocalizeMode))]
		A0Portrait,

		[DataEnumConstantName(9), LocalizeEnumMember("StampFrameFormatA0Landscape", default(LocalizeMode))]
		A0Landscape,

		[DataEnumConstantName(10), LocalizeEnumMember("StampFrameFormatA4x3", default(LocalizeMode))]
		A4x3,

		[DataEnumConstantName(11), LocalizeEnumMember("StampFrameFormatA4x4", default(LocalizeMode))]
		A4x4,

		[DataEnumConstantName(12), LocalizeEnumMember("StampFrameFormatA4x5", default(LocalizeMode))]
		A4x5,

		[DataEnumConstantName(13), LocalizeEnumMember("StampFrameFormatA4x6", default(LocalizeMode))]
		A4x6,

		[DataEnumConstantName(14), LocalizeEnumMember("StampFrameFormatA4x7", default(LocalizeMode))]
		A4x7,

		[DataEnumConstantName(15), LocalizeEnumMember("StampFrameFormatA4x8", default(LocalizeMode))]
		A4x8,

		[DataEnumConstantName(16), LocalizeEnumMember("StampFrameFormatA4x9", default(LocalizeMode))]
		A4x9,

		[DataEnumConstantName(17), LocalizeEnumMember("StampFrameFormatA3x3", default(LocalizeMode))]
		A3x3,

		[DataEnumConstantName(18), LocalizeEnumMember("StampFrameFormatA3x4", default(LocalizeMode))]
		A3x4,

		[DataEnumConstantName(19), LocalizeEnumMember("StampFrameFormatA3x5", default(LocalizeMode))]
		A3x5,

		[DataEnumConstantName(20), LocalizeEnumMember("StampFrameFormatA3x6", default(LocalizeMode))]
		A3x6,

		[DataEnumConstantName(21), LocalizeEnumMember("StampFrameFormatA3x7", default(LocalizeMode))]
		A3x7,

		[DataEnumConstantName(22), LocalizeEnumMember("StampFrameFormatA2x3", default(LocalizeMode))]
		A2x3,

		[DataEnumConstantName(23), LocalizeEnumMember("StampFrameFormatA2x4", default(LocalizeMode))]
		A2x4,

		[DataEnumConstantName(24), LocalizeEnumMember("StampFrameFormatA2x5", default(LocalizeMode))]
		A2x5,

		[DataEnumConstantName(25), LocalizeEnumMember("StampFrameFormatA1x3", default(LocalizeMode))]
		A1x3,

		[DataEnumConstantName(26), LocalizeEnumMember("StampFrameFormatA1x4", default(LocalizeMode))]
		A1x4,

		[DataEnumConstantName(27), LocalizeEnumMember("StampFrameFormatA0x2", default(LocalizeMode))]
		A0x2,

		[DataEnumConstantName(28), LocalizeEnumMember("StampFrameFormatA0x3", default(LocalizeMode))]
		A0x3,

	}

	/// <summary>
	/// The role mapping is not one to one: Title maps to StampRole.Title, Form3 and Form5 both map
	/// to StampRole.Main, and Form6 maps to StampRole.Continuation. The family property that uses
	/// this enum is registered as MainStampTitleBlockForm.
	/// </summary>
	[DataEnum("7B9C6D1D-3FFC-4D24-A4C5-44AE7B695A62", true)]
	[LocalizeEnum(typeof(Strings), "TitleBlockForm")]
	public enum StampTitleBlockForm
	{
		[DataEnumConstantName(0), LocalizeEnumMember("TitleBlockFormTitle", default(LocalizeMode)), StampFormRole(StampRole.Title)]
		Title,

		[DataEnumConstantName(1), LocalizeEnumMember("TitleBlockForm3", default(LocalizeMode)), StampFormRole(StampRole.Main)]
		Form3,

		[DataEnumConstantName(2), LocalizeEnumMember("TitleBlockForm5", default(LocalizeMode)), StampFormRole(StampRole.Main)]
		Form5,

		[DataEnumConstantName(3), LocalizeEnumMember("TitleBlockForm6", default(LocalizeMode)), StampFormRole(StampRole.Continuation)]
		Form6
	}

	/// <summary>
	/// InventoryStampPresence and PageNumberingStampPresence have identical members, constant
	/// numbers and resource keys (WithoutStamp, WithStamp). They stay distinct types, each with its
	/// own DataEnum identifier and LocalizeEnum key.
	/// </summary>
	[DataEnum("77654AC7-9395-4457-AF82-1AEC15A72C00", true)]
	[LocalizeEnum(typeof(Strings), "InventoryStamp")]
	public enum InventoryStampPresence
	{
		[DataEnumConstantName(0), LocalizeEnumMember("WithoutStamp", default(LocalizeMode))]
		WithoutStamp,

		[DataEnumConstantName(1), LocalizeEnumMember("WithStamp", default(LocalizeMode))]
		WithStamp
	}

	[DataEnum("CD723C2C-F264-4C74-BD04-423169A92C51", true)]
	[LocalizeEnum(typeof(Strings), "PageNumberingStamp")]
	public enum PageNumberingStampPresence
	{
		[DataEnumConstantName(0), LocalizeEnumMember("WithoutStamp", default(LocalizeMode))]
		WithoutStamp,

		[DataEnumConstantName(1), LocalizeEnumMember("WithStamp", default(LocalizeMode))]
		WithStamp
	}

	/// <summary>
	/// Unlike the enums above, this one has no DataEnum or LocalizeEnum attribute and no explicit
	/// constant numbers. In this file its values appear only as arguments to StampFormRole on
	/// StampTitleBlockForm.
	/// </summary>
	public enum StampRole
	{
		Title,
		Main,
		Continuation
	}

	/// <summary>
	/// A plain enumeration with no persistence or localization attributes. Several member names
	/// refer to the StampRole values (title, main, continuation), and others refer to tables placed
	/// in a stamp.
	/// </summary>
	public enum SheetStampViolationKind
	{
		SeveralStampsOnSingleStampSheet,

		ContinuationOnSingleStampSheet,

		TitleOnMainSetSheet,

		SeveralMainStamps,

		ContinuationWithoutMainStamp,

		SeveralTitles,

		SeveralTablesInOneStamp,

		TitleStampWithTable,

		TableOverflowingStamp
	}

	/// <summary>
	/// Registered as the predefined family StampName, compared through StampEqualityComparer and
	/// marked NotAppendable. It combines ISpaceDrawable with the multiple-family and view-document
	/// facades.
	/// </summary>
	[PredefinedFamily("B199E2DD-7796-4BF8-8DE6-F7AE484DD351", "StampName")]
	[FacadeComparer(typeof(StampEqualityComparer))]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.NotAppendable)]
	public interface IStamp : ISpaceDrawable, IMultipleFamilyFacade, IViewDocumentFamily
	{
		/// <summary>
		/// Frame format, title block form, inventory, approval and page-numbering settings are all
		/// marked ReadOnly. Each names StampName as its family, matching the PredefinedFamily name
		/// on this interface.
		/// </summary>
		[FamilyProperty("StampFrameFormat", "StampFrameFormat", "StampName", PropertyEditMode.ReadOnly)]
		StampFrameFormat FrameFormat { get; }

		[FamilyProperty("MainStampTitleBlockForm", "TitleBlockForm", "StampName", PropertyEditMode.ReadOnly)]
		StampTitleBlockForm TitleBlockForm { get; }

		[FamilyProperty("InventoryStampPresence", "InventoryStamp", "StampName", PropertyEditMode.ReadOnly)]
		InventoryStampPresence InventoryStamp { get; }

		[FamilyProperty("ApprovalStampCount", "ApprovalStamp", "StampName", PropertyEditMode.ReadOnly)]
		ApprovalStampCount ApprovalStamp { get; }

		[FamilyProperty("PageNumberingStampPresence", "PageNumberingStamp", "StampName", PropertyEditMode.ReadOnly)]
		PageNumberingStampPresence PageNumberingStamp { get; }

		/// <summary>
		/// PageNumber is marked ReadOnly, while its companion PageNumberOverride passes no edit
		/// mode argument. SheetNumber and SheetNumberOverride below follow the same pairing.
		/// </summary>
		[FamilyProperty("PageNumber", "WholeSetPageNumber", "StampName", PropertyEditMode.ReadOnly)]
		String PageNumber { get; }

		[FamilyProperty("PageNumberOverride", "StampManualPageNumber", "StampName")]
		String PageNumberOverride { get; }

		[FamilyProperty("SheetNumber", "SheetNumberWithinSheetOrDocument", "StampName", PropertyEditMode.ReadOnly)]
		String SheetNumber { get; }

		[FamilyProperty("SheetNumberOverride", "StampManualSheetNumber", "StampName")]
		String SheetNumberOverride { get; }
	}
}
