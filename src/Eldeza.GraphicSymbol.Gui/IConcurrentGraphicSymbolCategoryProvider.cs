/*
 * Looks up a category for a symbol path; category is non-null whenever it returns true.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.GraphicSymbol.Gui
{
    public interface IConcurrentGraphicSymbolCategoryProvider
    {
        bool TryProvide(string graphicSymbolPath,[MaybeNullWhen(false)] out string category);
    }
}
