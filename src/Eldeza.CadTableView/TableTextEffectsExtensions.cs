/*
 * Maps template text effect flags one by one onto CAD text effect flags and rejects any bit
 * outside the three supported ones.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class TableTextEffectsExtensions
{
    /// <summary>
    /// The only flags this conversion can translate; any other bit set in the input causes an
    /// exception instead of being silently dropped.
    /// </summary>
    private const TableTextEffects KnownEffects =
        TableTextEffects.Overline |
        TableTextEffects.Underline |
        TableTextEffects.Strikethrough;

    public static McTableTextEffects ToCadTextEffects(this TableTextEffects effects)
    {
        if ((effects & ~KnownEffects) != 0)
        {
            throw new ArgumentOutOfRangeException(nameof(effects), effects, null);
        }

        // Starts with no effects, so an input of 0 returns the default CAD value.
        McTableTextEffects result = default;

        if (effects.HasFlag(TableTextEffects.Overline))
        {
            result |= McTableTextEffects.Overline;
        }

        if (effects.HasFlag(TableTextEffects.Underline))
        {
            result |= McTableTextEffects.Underline;
        }

        if (effects.HasFlag(TableTextEffects.Strikethrough))
        {
            result |= McTableTextEffects.Strikethrough;
        }

        return result;
    }
}
