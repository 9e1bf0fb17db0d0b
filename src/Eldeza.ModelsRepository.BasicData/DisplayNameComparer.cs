using Prisarix.Common.StringFormatUtils;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Order of the names shown to the user: numbers inside names by their value ("Level 2" before
/// "Level 10"), letters without regard to case.
/// </summary>
public sealed class DisplayNameComparer : IComparer<string?>
{
    public static DisplayNameComparer Instance { get; } = new();

    public int Compare(string? x, string? y) => StringWithNumbersComparerHelper.Compare(x, y, StringComparison.OrdinalIgnoreCase);
}
