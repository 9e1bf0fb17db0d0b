/*
 * Read-only edge color, shell color and line weight for grip data.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IGripDataTraits
{
    Color EdgeColor { get; }
    Color ShellColor { get; }
    LineWeight LineWeight { get; }
}
