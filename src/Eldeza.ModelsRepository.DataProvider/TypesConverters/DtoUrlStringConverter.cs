/*
 * Maps a UrlString to its raw Url text and back. FromDto rejects null and then rebuilds the value
 * through UrlString.CreateOrThrow.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoUrlStringConverter : DtoConverter<UrlString, string>
{
    public override string ToDto(UrlString objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        return objInstance.Url;
    }

    public override UrlString FromDto(string dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        return UrlString.CreateOrThrow(dtoObject);
    }
}
