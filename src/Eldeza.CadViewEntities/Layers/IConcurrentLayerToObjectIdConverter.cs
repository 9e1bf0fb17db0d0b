/*
 * Resolves a Layer value to a CAD object identifier in a given database through a get-or-create
 * call, with 2D documents distinguished by a flag.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities.Layers
{
    public interface
        IConcurrentLayerToObjectIdConverter
    {
        ObjectId GetOrCreate(
            OpenCadObjectService openCadObjectService,
            CadDatabaseCookie database,
            Layer layer,
            bool is2DDocument);
    }
}
