/*
 * Immutable result item from ConstructionRemapping: a valid product instance id and a non-null
 * mapping name.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic;

public sealed class InstanceToRemap
{
    public InstanceToRemap(ProductInstanceId id, string name)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid);
        Guard.ThrowIf.Argument.IsNull(name);

        Id = id;
        Name = name;
    }

    public ProductInstanceId Id { get; }

    public string Name { get; }
}
