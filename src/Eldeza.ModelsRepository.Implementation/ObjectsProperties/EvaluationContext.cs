/*
 * Holds scratch state for one evaluation pass, keyed by instance field: a visited set, a stack of
 * fields with their descriptions, cached evaluated values and converted indirect formulas. Clear
 * resets all of it so that a pooled instance can be reused.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

internal sealed class EvaluationContext
{
    public InstanceFieldId FieldId { get; set; }

    /// <summary>
    /// Any collection added to this class must also be cleared here, or its entries would carry
    /// over into the next pooled use.
    /// </summary>
    internal void Clear()
    {
        FieldId = InstanceFieldId.Empty;
        Visited.Clear();
        Stack.Clear();
        EvaluatedValues.Clear();
        ConvertedIndirectFormulaValues.Clear();
    }

    public HashSet<InstanceFieldId> Visited { get; } = new();

    public Stack<(InstanceFieldId fieldId, IPropertyDescription propertyDescription)> Stack { get; } = new();

    public Dictionary<InstanceFieldId, EvaluatedValue> EvaluatedValues { get; } = new();

    public Dictionary<InstanceFieldId, IFormulaValue> ConvertedIndirectFormulaValues { get; } = new();
}
