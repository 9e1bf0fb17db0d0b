// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the layer of a drawn entity by name.
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Reads an entity's layer as the host's entity does.
    /// </summary>
    public static class CadEntityLayerExtensions
    {
        /// <summary>
        /// The name of the layer the entity is on.
        /// </summary>
        public static string Layer(this CadDbEntityBase entity) => entity.Database.Get<DbLayerTableRecord>(entity.LayerId()).Name;
    }
}
