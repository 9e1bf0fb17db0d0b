/*
 * Asynchronously yields a symbol path, or null when none is provided.
 */
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;

namespace Eldeza.GraphicSymbol.Gui
{

    public interface IGraphicSymbolPathProvider
    {
        Task<GraphicSymbolPath?> TryProvide();
    }
}
