using Eldeza.GraphicSymbol;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadGraphicSymbolObject
{
    /// <summary>
    /// Reads the description and category stored in a symbol drawing.
    /// </summary>
    public interface IGraphicSymbolMetaDataReader
    {
        GraphicSymbolMetaData Read(DocManager docManager, OpenCadObjectService openCadObjectService, string documentPath);

        GraphicSymbolMetaData Read(OpenCadObjectService openCadObjectService, CadDatabaseCookie database);
    }
}
