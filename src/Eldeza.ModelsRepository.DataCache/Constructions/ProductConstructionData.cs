using Eldeza.ModelsRepository.BasicData.Constructions;
using Guard;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

/// <summary>
/// The construction a product of the Constructions category stands for: its kind, number and name.
/// </summary>
public sealed class ProductConstructionData
{
    public ProductConstructionData(ConstructionKind kind, string number, string name)
    {
        Guard.ThrowIf.Argument.IsNull(number);
        Guard.ThrowIf.Argument.IsNull(name);

        Kind = kind;
        Number = number;
        Name = name;
    }

    /// <summary>
    /// The kind of the construction.
    /// </summary>
    public ConstructionKind Kind { get; }

    /// <summary>
    /// The construction's number.
    /// </summary>
    public string Number { get; }

    /// <summary>
    /// The construction's name.
    /// </summary>
    public string Name { get; }
}
