// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a layer of a drawing database.
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A layer: its name and visibility.
    /// </summary>
    public interface IDbLayerTableRecord : ICadDbObject
    {
        string Name { get; }

        bool IsFrozen { get; }

        bool IsOff { get; }

        bool IsPlottable { get; }
    }
}
