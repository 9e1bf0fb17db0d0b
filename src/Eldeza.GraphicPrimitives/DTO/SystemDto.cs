using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A distribution system that groups elements.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class SystemDto
{
    public SystemDto(string name)
    {
        ThrowIf.Argument.IsNull(name);

        Name = name;
    }

    public string Name { get; }
}
