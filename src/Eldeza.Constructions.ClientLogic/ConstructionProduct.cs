/*
 * Read-only description of a construction product: its model id, display name and construction
 * kind. The constructor rejects a null name.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic;

public sealed class ConstructionProduct
{
    public ConstructionProduct(ModelId id, string name, ConstructionKind kind)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Id = id;
        Name = name;
        Kind = kind;
    }

    public ModelId Id { get; }

    public string Name { get; }

    public ConstructionKind Kind { get; }
}
