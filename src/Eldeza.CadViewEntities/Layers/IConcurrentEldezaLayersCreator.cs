/*
 * Creates the full set of layers in a CAD database, given an object-open service and a flag
 * marking 2D documents.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities.Layers
{
    public interface IConcurrentEldezaLayersCreator
    {
        void CreateAllLayers(
            OpenCadObjectService openCadObjectService,
            CadDatabaseCookie database,
            bool is2DDocument);
    }
}
