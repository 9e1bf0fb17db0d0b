using Eldeza.FasterKV;
using Eldeza.FasterKV.FasterHeapSizeTracking;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ParametricModeling;

/// <summary>
/// Represents a unique identifier for a parametric graphic record.
/// This key ensures that the record is uniquely identifiable based on its byte representation
/// and a collection of variables. Like two Expression trees of lambda functions that represent the same expression.
/// </summary>
internal sealed class ParametricGraphicKey : IFasterKey
{
    /// <summary>
    /// One shared instance is enough because the comparer holds no state; it fixes the ordinal
    /// order that hashing, equality and serialization all rely on.
    /// </summary>
    private static readonly ParametricGraphicKeyVariableByNameComparer VariableByNameComparer = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="ParametricGraphicKey"/> class.
    /// </summary>
    public ParametricGraphicKey(byte[] bytes, IReadOnlyDictionary<string, string> variables)
    {
        Guard.ThrowIf.Argument.IsNull(bytes);
        Guard.ThrowIf.Argument.IsNull(variables);

        Bytes = bytes;
        // Sorting here makes two keys built from the same dictionary contents equal and hash
        // alike, whatever order the dictionary enumerates in.
        Variables = ConvertVariablesToSortedList(variables);
        // Computed once in the constructor, so Bytes and Variables are assumed not to change
        // afterwards; the store's size accounting would drift otherwise.
        SizeInBytes = CalculateSize();
    }

    /// <inheritdoc />
    public long SizeInBytes { get; }

    /// <summary>
    /// Gets the byte representation of the parametric graphic.
    /// </summary>
    public byte[] Bytes { get; }

    /// <summary>
    /// Gets the variables associated with this parametric graphic.
    /// The collection is sorted by the variable name in ascending order.
    /// </summary>
    public ConstantList<ParametricGraphicKeyVariable> Variables { get; }

    // The collection is sorted by name of variables
    private static ConstantList<ParametricGraphicKeyVariable> ConvertVariablesToSortedList(
        IReadOnlyDictionary<string, string> variables)
    {
        var variablesBuilder = ConstantList.CreateBuilder<ParametricGraphicKeyVariable>(variables.Count);
        foreach (var (name, value) in variables)
        {
            variablesBuilder.Add(new ParametricGraphicKeyVariable(name, value));
        }

        // Ordinal comparison keeps the order independent of culture, so the same variables sort
        // the same way on every machine.
        variablesBuilder.Sort(VariableByNameComparer);
        return variablesBuilder.MoveToConstant();
    }

    private long CalculateSize()
    {
        // The size is an upper bound covering the key object, its variable list with each name and
        // value string, and the byte array.
        var variablesSize = GetVariablesListSizeBuilder();
        var dataBytesSize = HeapSizeUpperBoundBuilderHelper.ByteArraySizeBuilder(Bytes);

        return HeapSizeUpperBoundBuilder.ForReferenceType<ParametricGraphicKey>(variablesSize, dataBytesSize).Build();
    }

    private HeapSizeUpperBoundBuilder GetVariablesListSizeBuilder()
    {
        var items = new HeapSizeUpperBoundBuilder[Variables.Count];
        for (var i = 0; i < Variables.Count; i++)
        {
            var variable = Variables[i];
            var name = HeapSizeUpperBoundBuilderHelper.StringSizeBuilder(variable.Name);
            var value = HeapSizeUpperBoundBuilderHelper.StringSizeBuilder(variable.Value);
            var variableSize = HeapSizeUpperBoundBuilder.ForValueType<ParametricGraphicKeyVariable>(name, value);
            items[i] = variableSize;
        }

        // The list wrapper is counted as a value type holding one reference-type list whose items
        // are the per-variable entries.
        return HeapSizeUpperBoundBuilder.ForValueType<ConstantList<ParametricGraphicKeyVariable>>(
            HeapSizeUpperBoundBuilder.ForReferenceType<IReadOnlyList<ParametricGraphicKeyVariable>>(items));
    }
}
