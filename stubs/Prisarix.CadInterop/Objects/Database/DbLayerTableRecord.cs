// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a layer of a drawing database.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A layer: on, thawed and plotted unless set otherwise.
    /// </summary>
    public sealed class DbLayerTableRecord : DbSymbolTableRecord, IDbLayerTableRecord
    {
        public DbLayerTableRecord(string name) : base(name)
        {
        }

        public bool IsFrozen { get; set; }

        public bool IsOff { get; set; }

        public bool IsPlottable { get; set; } = true;
    }
}
