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

        bool IsPlottable { get; set; }

        /// <summary>The layer's id.</summary>
        ObjectId ObjectId { get; }

        /// <summary>The transparency of what is drawn on the layer.</summary>
        Transparency Transparency { get; set; }

        /// <summary>The line weight of what is drawn on the layer.</summary>
        LineWeight LineWeight { get; set; }

        /// <summary>The id of the line type of what is drawn on the layer.</summary>
        ObjectId LineTypeObjectId { get; set; }

        /// <summary>The handle of the database the layer is in.</summary>
        CadDatabaseCookie GetDatabase();
    }
}
