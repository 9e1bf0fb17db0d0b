using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// Часть перечня сводки копии: состояние строки и её текст.
/// </summary>
public sealed class CopySummaryPartViewModel
{
    internal CopySummaryPartViewModel(GroupRowStatus status, string text)
    {
        // Text is required. Status is a value and needs no check.
        Guard.ThrowIf.Argument.IsNull(text);

        Status = status;
        Text = text;
    }

    /// <summary>Состояние строки группы.</summary>
    public GroupRowStatus Status { get; }

    /// <summary>Текст этой части перечня.</summary>
    public string Text { get; }
}
