/*
 * Assigns formulas to participant fields 3 to 6 of a signed documentation sheet, so each field is
 * built from a sheet-level override member and a fallback member on a related object. Set resolves
 * three presence handles: the documentation set's family, the project family reached through that
 * set, and the sheet itself. It then takes the sheet's editable facade once. Participants 3 and 4
 * take their fallback from the set, and participants 5 and 6 take it from the project. Each
 * participant gets three formulas, for work type, surname and date, chained on the same facade.
 */
using System.ComponentModel;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Documentation;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Формулы участников листа документации
/// </summary>
internal static class DocumentationSheetParticipantFormulas
{
	/// <summary>
	/// Метод наполнения формул
	/// </summary>
	public static void Set<TSheet>(
		IPredefinedFamily<TSheet> sheet,
		IProduct documentationSet)
		where TSheet : class, ISignedDocumentationSheetBase
	{
		// Both arguments are checked before anything is read, so a null fails here rather than
		// inside a later lookup.
		Guard.ThrowIf.Argument.IsNull(sheet, nameof(sheet));
		Guard.ThrowIf.Argument.IsNull(documentationSet, nameof(documentationSet));
		// All presences are resolved before any formula is written, so if a family lookup throws,
		// none of the four participant blocks has run yet.
		var setPresence = documentationSet.GetPredefinedFamilyOrThrow<IDocumentationSet>().AsPresence();
		// The project is reached through the given documentation set, not through the sheet, so
		// participants 5 and 6 follow the project of that set.
		var projectPresence = documentationSet.GetDocumentationProjectInstance().GetPredefinedFamilyOrThrow<IDocumentationProject>().AsPresence();
		var sheetPresence = sheet.AsPresence();
		// One editable facade is shared by all four calls below, and each call chains its three
		// SetFormulaValue calls on it.
		var editable = sheet.EditableFacade();
		// Each of these blocks targets only the work type, surname and date fields of its own
		// participant number.
		SetParticipant3(editable, setPresence, sheetPresence);
		SetParticipant4(editable, setPresence, sheetPresence);
		SetParticipant5(editable, projectPresence, sheetPresence);
		SetParticipant6(editable, projectPresence, sheetPresence);
	}

	/// <summary>
	/// Наполнение формул для 3го
	/// </summary>
	[Localizable(false)]
	private static void SetParticipant3<TSheet>(
		IFamilyFacadePropertiesSetter<TSheet> editable,
		ProductDescriptionDeclarations.Presence<IDocumentationSet> setPresence,
		ProductDescriptionDeclarations.Presence<TSheet> sheetPresence)
		where TSheet : class, ISignedDocumentationSheetBase
	{
		// Each lambda receives the set (d) and the sheet (s) and formats their members into
		// formula text, with the sheet's override first and the set's value second. If the
		// override member renders as A and the set member as B, the text is ValueOr(A, B). These
		// strings are fixed formula syntax, which is why the method is marked not localizable.
		editable
			.SetFormulaValue(
				s => s.Participant3WorkType,
				setPresence,
				sheetPresence,
				(d, s) => string.Format("ValueOr({0}, {1})", s.Participant3WorkTypeOverride, d.Participant3WorkType))
			.SetFormulaValue(
				s => s.Participant3Surname,
				setPresence,
				sheetPresence,
				(d, s) => string.Format("ValueOr({0}, {1})", s.Participant3SurnameOverride, d.Participant3Surname))
			.SetFormulaValue(
				s => s.Participant3Date,
				setPresence,
				sheetPresence,
				(d, s) => string.Format("ValueOr({0}, {1})", s.Participant3DateOverride, d.Participant3Date));
	}

	/// <summary>
	/// Наполнение формул для 4го
	/// </summary>
	[Localizable(false)]
	private static void SetParticipant4<TSheet>(
		IFamilyFacadePropertiesSetter<TSheet> editable,
		ProductDescriptionDeclarations.Presence<IDocumentationSet> setPresence,
		ProductDescriptionDeclarations.Presence<TSheet> sheetPresence)
		where TSheet : class, ISignedDocumentationSheetBase
	{
		// Same pattern as participant 3, again with the documentation set supplying the second
		// ValueOr argument.
		editable
			.SetFormulaValue(
				s => s.Participant4WorkType,
				setPresence,
				sheetPresence,
				(d, s) => string.Format("ValueOr({0}, {1})", s.Participant4WorkTypeOverride, d.Participant4WorkType))
			.SetFormulaValue(
				s => s.Participant4Surname,
				setPresence,
				sheetPresence,
				(d, s) => string.Format("ValueOr({0}, {1})", s.Participant4SurnameOverride, d.Participant4Surname))
			.SetFormulaValue(
				s => s.Participant4Date,
				setPresence,
				sheetPresence,
				(d, s) => string.Format("ValueOr({0}, {1})", s.Participant4DateOverride, d.Participant4Date));
	}
	/// <summary>
	/// Наполнение формул для 5го
	/// </summary>
	[Localizable(false)]
	private static void SetParticipant5<TSheet>(
		IFamilyFacadePropertiesSetter<TSheet> editable,
		ProductDescriptionDeclarations.Presence<IDocumentationProject> projectPresence,
		ProductDescriptionDeclarations.Presence<TSheet> sheetPresence)
		where TSheet : class, ISignedDocumentationSheetBase
	{
		// Here the second argument comes from the project presence (p) instead of the set, so the
		// fallback values are read from the project.
		editable
			.SetFormulaValue(
				s => s.Participant5WorkType,
				projectPresence,
				sheetPresence,
				(p, s) => string.Format("ValueOr({0}, {1})", s.Participant5WorkTypeOverride, p.Participant5WorkType))
			.SetFormulaValue(
				s => s.Participant5Surname,
				projectPresence,
				sheetPresence,
				(p, s) => string.Format("ValueOr({0}, {1})", s.Participant5SurnameOverride, p.Participant5Surname))
			.SetFormulaValue(
				s => s.Participant5Date,
				projectPresence,
				sheetPresence,
				(p, s) => string.Format("ValueOr({0}, {1})", s.Participant5DateOverride, p.Participant5Date));
	}
	/// <summary>
	/// Наполнение формул для 6го
	/// </summary>
	[Localizable(false)]
	private static void SetParticipant6<TSheet>(
		IFamilyFacadePropertiesSetter<TSheet> editable,
		ProductDescriptionDeclarations.Presence<IDocumentationProject> projectPresence,
		ProductDescriptionDeclarations.Presence<TSheet> sheetPresence)
		where TSheet : class, ISignedDocumentationSheetBase
	{
		// Mirrors participant 5: in each ValueOr text the sheet override comes first and the
		// project value second.
		editable
			.SetFormulaValue(
				s => s.Participant6WorkType,
				projectPresence,
				sheetPresence,
				(p, s) => string.Format("ValueOr({0}, {1})", s.Participant6WorkTypeOverride, p.Participant6WorkType))
			.SetFormulaValue(
				s => s.Participant6Surname,
				projectPresence,
				sheetPresence,
				(p, s) => string.Format("ValueOr({0}, {1})", s.Participant6SurnameOverride, p.Participant6Surname))
			.SetFormulaValue(
				s => s.Participant6Date,
				projectPresence,
				sheetPresence,
				(p, s) => string.Format("ValueOr({0}, {1})", s.Participant6DateOverride, p.Participant6Date));
	}
}
