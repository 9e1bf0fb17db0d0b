/*
 * Shortens IfcLabel and IfcIdentifier strings longer than 255 characters. Any other type, or a
 * string of 255 characters or fewer, returns false with a null result.
 */
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

static class IfcStringValueTruncator
{
    public const int MaxLength = 255;

    public static bool TruncateIfTooLong(IfcTypeInfo ifcDataType, string value, [MaybeNullWhen(false)] out string truncatedValue)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        if (!IsLengthLimited(ifcDataType) || value.Length <= MaxLength)
        {
            truncatedValue = default;
            return false;
        }

        // A high surrogate at index 254 moves the cut to 254 so the surrogate pair is not split: a
        // 300-char string with a high surrogate there yields 254 chars.
        var length = char.IsHighSurrogate(value[MaxLength - 1]) ? MaxLength - 1 : MaxLength;
        truncatedValue = value[..length];
        return true;
    }

    private static bool IsLengthLimited(IfcTypeInfo ifcDataType) => ifcDataType.Equals(IfcStandardNames.IfcLabel) || ifcDataType.Equals(IfcStandardNames.IfcIdentifier);
}
