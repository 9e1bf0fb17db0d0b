using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents a value that may be used in a filter condition for a collection of the Joint element.
/// </summary>    
public sealed record JointElementReferenceValue
{
    /// <summary>
    /// Represents empty <see cref ="JointElementReferenceValue" />
    /// </summary>
    public static readonly JointElementReferenceValue Empty =
        new JointElementReferenceValue(
            new TypedObject(string.Empty,
                type: typeof(string)));

    /// <summary>
    /// Creates an instance of <see cref="JointElementReferenceValue"/> with constant value
    /// </summary>
    /// <param name="ConstantValue"><see cref ="TypedObject"/>that Joint elements properties will be compared against</param>
    public JointElementReferenceValue(TypedObject ConstantValue)
    {
        // Unlike the filter condition, there is no null check here; a null ConstantValue is
        // accepted.
        this.ConstantValue=ConstantValue;
    }

    /// <value>Returns <see cref ="TypedObject"/>that Joint elements properties will be compared against</value>
    public TypedObject ConstantValue { get; init; }

    /// <summary>
    /// Deconstructs the value into its constant value.
    /// </summary>
    public void Deconstruct(out TypedObject ConstantValue)
    {
        ConstantValue = this.ConstantValue;
    }
}
