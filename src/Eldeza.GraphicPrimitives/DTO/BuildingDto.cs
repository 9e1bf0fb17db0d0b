using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A building of the spatial structure.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class BuildingDto
{
    public BuildingDto(string name)
    {
        ThrowIf.Argument.IsNull(name);

        Name = name;
    }

    public string Name { get; }
}
