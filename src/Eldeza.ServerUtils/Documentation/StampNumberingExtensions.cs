using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using System.ComponentModel;

namespace Eldeza.ServerUtils.Documentation;

public static class StampNumberingExtensions
{
	/// <summary>
	/// Sets numbering formulas to a stamp based on the documentation set numbering family
	/// in the specified documentation set.
	/// </summary>
	/// <param name="stamp">A facade for setting stamp family properties.</param>
	/// <param name="documentationSet">A documentation set product containing the documentation
	/// set numbering only one time one the whole project.</param>
	[Localizable(false)]
	public static void SetNumberingFormulas(
		this IFamilyFacadePropertiesSetter<IStamp> stamp, IProduct documentationSet)
	{
		Guard.ThrowIf.Argument.IsNull(stamp);
		Guard.ThrowIf.Argument.IsNull(documentationSet);

		// Both formulas depend on one presence, so they follow the same numbering family.
		var documentationNumberingPresence = DocumentationSetProduct.GetNumberingPresence(documentationSet);
		// Each formula is the text DocumentationNumbering(x), where x is the numbering property
		// shown by the presence; the sheet number uses stamp sheet numbers and the page number
		// uses whole-set page numbers.
		stamp.SetFormulaValue(
				s => s.SheetNumber, documentationNumberingPresence,
				numbering => string.Format("DocumentationNumbering({0})", numbering.StampSheetNumbers))
			.SetFormulaValue(
				s => s.PageNumber, documentationNumberingPresence, 
				numbering => string.Format("DocumentationNumbering({0})", numbering.WholeSetPageNumbers));
	}
}
