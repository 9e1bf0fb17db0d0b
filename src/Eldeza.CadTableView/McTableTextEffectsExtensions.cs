/*
 * Converts CAD text effect flags to table text effects. Underline, Overline and Strikethrough are
 * copied one flag at a time, so combinations survive.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class McTableTextEffectsExtensions
{
    private const McTableTextEffects KnownEffects = McTableTextEffects.Underline | McTableTextEffects.Overline | McTableTextEffects.Strikethrough;

    public static TableTextEffects ToTableTextEffects(this McTableTextEffects effects)
    {
        // Any bit outside the three known flags rejects the whole value. For example,
        // Underline|Strikethrough maps to both table flags, and 0 maps to no effects.
        if ((effects & ~KnownEffects) != 0)
        {
            throw new ArgumentOutOfRangeException(nameof(effects), effects, null);
        }

        TableTextEffects result = 0;
        if (effects.HasFlag(McTableTextEffects.Underline))
        {
            result |= TableTextEffects.Underline;
        }

        if (effects.HasFlag(McTableTextEffects.Overline))
        {
            result |= TableTextEffects.Overline;
        }

        if (effects.HasFlag(McTableTextEffects.Strikethrough))
        {
            result |= TableTextEffects.Strikethrough;
        }

        return result;
    }
}
