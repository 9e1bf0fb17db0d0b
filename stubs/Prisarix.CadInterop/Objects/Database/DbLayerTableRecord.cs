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

        /// <summary>The layer's id.</summary>
        public ObjectId ObjectId => Id;

        /// <summary>The transparency of what is drawn on the layer.</summary>
        public Transparency Transparency { get; set; }

        /// <summary>The line weight of what is drawn on the layer.</summary>
        public LineWeight LineWeight { get; set; }

        /// <summary>The id of the line type of what is drawn on the layer.</summary>
        public ObjectId LineTypeObjectId { get; set; }

        /// <summary>The handle of the database the layer is in.</summary>
        public CadDatabaseCookie GetDatabase() => new(Database.Id);
    }
}
