using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Converts between a reference value formula and the pieces the formula editor shows.
/// </summary>
public interface IConcurrentReferenceValueFormulaRepresentationConverter
{
    IEnumerable<IReferenceValueFormulaSubstring> SplitToSubstrings(ReferenceValueFormula formula, IActualFamilyFacadesData actualFamilyFacadesData);

    ReferenceValueFormula BuildFormula(ConstantList<IReferenceValueFormulaSubstring> formulaSubstrings);
}
