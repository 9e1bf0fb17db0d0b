/*
 * Supplies character counts for formatting RepositoryObjectId. Id lengths are measured once, at
 * type initialization, by formatting a fresh random Guid, so each id kind is taken to format to
 * one fixed length.
 */
using System;
using Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Calculations.
/// </summary>
internal static class StringLength
{
    internal static readonly int OfGuid = Guid.Empty.ToString().Length;
    internal static readonly int OfModelId = new ModelId(Guid.NewGuid()).ToString().Length;
    internal static readonly int OfModelObjectId = new ModelObjectId(Guid.NewGuid()).ToString().Length;

    private static readonly int OfModelIdAndModelObjectId = OfModelId + OfModelObjectId;

    private static int OfUint(uint? value)
    {
        if (value is null)
        {
            return 0;
        }

        int i = 0;

        // The do-while counts at least one digit, so 0 gives 1 and 1234 gives 4; null has already
        // returned 0.
        do
        {
            value /= 10;
            ++i;
        }
        while (value != 0);

        return i;
    }

    internal static int OfRepositoryObjectIdFields(RepositoryObjectId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        return
            OfModelIdAndModelObjectId + OfUint(id.GeneratedId);
    }
}
