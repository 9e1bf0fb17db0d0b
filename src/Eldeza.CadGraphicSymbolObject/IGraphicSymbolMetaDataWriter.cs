using Eldeza.GraphicSymbol;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadGraphicSymbolObject
{
    /// <summary>
    /// Stores the description and category in a symbol drawing.
    /// </summary>
    public interface IGraphicSymbolMetaDataWriter
    {
        void Write(OpenCadObjectService openCadObjectService, CadDocumentCookie document, GraphicSymbolMetaData newMetaData);
    }
}
