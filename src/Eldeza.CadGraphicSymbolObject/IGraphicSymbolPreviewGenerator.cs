using Prisarix.CadInterop.Services;

namespace Eldeza.CadGraphicSymbolObject
{
    /// <summary>
    /// Renders the bitmap preview of a symbol drawing.
    /// </summary>
    public interface IGraphicSymbolPreviewGenerator
    {
        /// <summary>
        /// False when the drawing cannot be read.
        /// </summary>
        bool TryCreate(DocManager docManager, string graphicSymbolPath, string bmpPath);
    }
}
