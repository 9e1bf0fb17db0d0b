/*
 * Serializable carrier that stores a dictionary as a list of key/value pairs; the parameterless
 * constructor leaves the list empty.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoDictionary<TDtoKey, TDtoValue>
{
    public DtoDictionary() {}

    public DtoDictionary(IEnumerable<KeyValuePair<TDtoKey, TDtoValue>> dtoElements)
    {
        ThrowIf.Argument.IsNull(dtoElements);

        // Copies the pairs into a new list after the null check, so later changes to the source
        // sequence do not reach the DTO.
        DtoElements = dtoElements.ToList();
    }

    public List<KeyValuePair<TDtoKey, TDtoValue>> DtoElements { get; set; } = new ();
}
