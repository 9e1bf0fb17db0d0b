/*
 * Stores a GraphicSymbolPath as its Path string and rebuilds it by passing that string to the
 * GraphicSymbolPath constructor; both directions reject null.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoGraphicSymbolPathConverter
    : DtoConverter<GraphicSymbolPath, string>
{
    public override string ToDto(GraphicSymbolPath objInstance)
    {
        ThrowIf.Argument.IsNull(objInstance);

        return objInstance.Path;
    }

    public override GraphicSymbolPath FromDto(string dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        return new (dtoObject);
    }
}
