/*
 * Keeps the change count and filter state behind a notice row and turns them into display text for
 * a bound view. The caption and toggle command are fixed at construction. Only Refresh changes
 * state, and it raises PropertyChanged for both derived texts.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Prisarix.Common.Guard;

using Eldeza.Constructions.ClientCommands.Resources;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels;

/// <summary>
/// Строка уведомления о внесённых изменениях: их число и кнопка переключения фильтра.
/// </summary>
public sealed class ChangesNoticeViewModel : INotifyPropertyChanged
{
    private int _count;
    private bool _isFilterOn;

    internal ChangesNoticeViewModel(string caption, ICommand toggleFilterCommand)
    {
        Guard.ThrowIf.Argument.IsNull(caption);
        Guard.ThrowIf.Argument.IsNull(toggleFilterCommand);

        Caption = caption;
        ToggleFilterCommand = toggleFilterCommand;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>То, что считается, без числа.</summary>
    public string Caption { get; }

    /// <summary>Сколько изменений, строкой для вывода.</summary>
    public string CountText => _count.ToString(CultureInfo.CurrentCulture);

    /// <summary>Текст кнопки переключения фильтра.</summary>
    public string ToggleFilterText =>
        _isFilterOn
            ? Strings.ConvertOldLevelsShowAll
            : Strings.ConvertOldLevelsShowOnlyThem;

    public ICommand ToggleFilterCommand { get; }

    /// <summary>Есть ли изменения, о которых стоит уведомить.</summary>
    internal bool HasChanges => _count > 0;

    /// <summary>
    /// Both fields are set before either notification is raised, so a handler reading either text
    /// sees the new pair. For example, Refresh(3, true) gives CountText "3" and the show-all button
    /// label.
    /// </summary>
    internal void Refresh(int count, bool isFilterOn)
    {
        _count = count;
        _isFilterOn = isFilterOn;

        OnPropertyChanged(nameof(CountText));
        OnPropertyChanged(nameof(ToggleFilterText));
    }

    /// <summary>
    /// Refresh passes each name explicitly, because the CallerMemberName default would supply
    /// "Refresh" itself.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
