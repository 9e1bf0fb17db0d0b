namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Names the comparer whose public static <c>Equals(x, y)</c> the generated facade implementation
/// uses for its equality.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
public sealed class FacadeComparerAttribute(Type comparerType) : Attribute
{
    /// <summary>
    /// The comparer type.
    /// </summary>
    public Type ComparerType { get; } = comparerType;
}
