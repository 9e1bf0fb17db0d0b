/*
 * Declares a two-way conversion between an indirect formula's evaluation dependencies and a
 * sequence of substrings, and uses family facade data when splitting.
 */
using System.Collections.Generic;
using Eldeza.Editor.Basic.Events;
using Eldeza.FamiliesExplorer.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing;

internal interface IConcurrentIndirectFormulaRepresentationConverter
{
    IEnumerable<IIndirectFormulaSubstring> SplitToSubstrings(
        IndirectFormulaEvaluationDependencies formulaEvaluationDependencies,
        IActualFamilyFacadesData actualFamilyFacadesData);

    /// <summary>
    /// Rebuilds the evaluation dependencies from a constant list of substrings.
    /// </summary>
    IndirectFormulaEvaluationDependencies BuildFormula(ConstantList<IIndirectFormulaSubstring> formulaSubstrings);
}
