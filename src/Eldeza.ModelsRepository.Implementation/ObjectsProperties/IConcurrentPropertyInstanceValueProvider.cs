/*
 * Declares the value operations handed to each IPropertyInstanceCreator: evaluating a field to a
 * typed value with its state and dependencies, judging a candidate evaluable value, telling
 * whether an instance value is open and how deep, reading stored instance values, and compiling
 * formulas. Every method except TryCompileFormula takes the InstanceFieldId it works on.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.ObjectsProperties;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Reads, evaluates and checks the values of property instances on a connection.
/// </summary>
public interface IConcurrentPropertyInstanceValueProvider
{
    /// <summary>
    /// T is unconstrained here, unlike the TryGet methods that require an IEvaluableValue, and the
    /// dependencies come back nullable.
    /// </summary>
    PropertyEvaluationState TryEvaluate<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId, IPropertyDescription description,
        out T value, out EvaluationDependencies? evaluationDependencies);

    /// <summary>
    /// Takes the candidate as an argument rather than reading it from the field.
    /// </summary>
    PropertyEvaluationState CalculateEvaluationStateForCandidateValue<T>(IRepositoryConnectionDataAccess connectionDataAccess,
        InstanceFieldId fieldId, IPropertyDescription description, IEvaluableValue evaluableValue);

    bool IsInstanceValueOpened(IRepositoryConnectionDataAccess dataAccess, IPropertyDescription propertyDescription, InstanceFieldId fieldId,
        out int openedDepth);

    /// <summary>
    /// When this returns false, value may be null or default, as MaybeNullWhen(false) declares.
    /// </summary>
    bool TryGetInstanceValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId, IPropertyDescription description,
        [MaybeNullWhen(false)] out T value, out int depth) where T : IEvaluableValue;

    bool TryCompileFormula(IFormulaValue formulaValue, IRepositoryConnectionDataAccess connectionDataAccess);

    /// <summary>
    /// Unlike TryGetInstanceValue, this reports no depth.
    /// </summary>
    bool TryGetCurrentContextInstanceValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId instanceFieldId,
        [MaybeNullWhen(false)] out T value) where T : IEvaluableValue;
}
