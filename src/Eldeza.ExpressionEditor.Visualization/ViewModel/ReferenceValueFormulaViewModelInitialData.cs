/*
 * Bundles a starting formula, a property type and a family filter into one immutable value.
 */
using System;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

/// <summary>
/// Record equality compares all three members, so separately built instances with equal members are
/// equal.
/// </summary>
public sealed record ReferenceValueFormulaViewModelInitialData
(ReferenceValueFormula InitialFormula, Type PropertyType, IFamilyAllowabilityFilter FamilyFilter);
