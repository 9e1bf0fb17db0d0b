using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.Commands.RootConstructionReplacementAnalysis;
using Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction;

/// <summary>
/// Presents one row of the tree of the old root construction's chain, which allows
/// to choose a pair for that row's old construction and shows the problems of the chosen pair.
/// </summary>
public sealed class ReplacementRowViewModel
    : INotifyPropertyChanged
{
    private const double IndentPerLevel = 16d;
    private readonly Action _onPairChosen;

    private PairOptionViewModel? _selectedOption;

    internal ReplacementRowViewModel(
        OldConstruction oldConstruction,
        Action onPairChosen
        )
    {
        Guard.ThrowIf.Argument.IsNull(oldConstruction);
        Guard.ThrowIf.Argument.IsNull(onPairChosen);

        OldConstruction = oldConstruction;
        _onPairChosen = onPairChosen;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Gets this row construction's name.
    /// </summary>
    public string Name => OldConstruction.Path.Name;

    /// <summary>
    /// Gets the kind of this row's old construction.
    /// </summary>
    public ConstructionKind Kind => OldConstruction.Kind;

    /// <summary>
    /// Gets the indent of this row in the tree.
    /// </summary>
    public Thickness Indent => new Thickness((OldConstruction.Path.Depth - 1) * IndentPerLevel, 0, 0, 0);

    /// <summary>
    /// Gets the number of the objects bound to this row's old construction.
    /// </summary>
    /// <remarks>
    /// Returns an empty string for a construction which holds no objects.
    /// </remarks>
    public string ObjectCountText
    {
        get
        {
            // Zero and any negative count both give an empty cell, so a construction without
            // objects shows no number rather than "0".
            if (OldConstruction.BoundObjectCount <= 0)
                return string.Empty;

            return OldConstruction.BoundObjectCount.ToString(CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// Gets the tool tip of the pair choice: the hint for a construction mapped to instances,
    /// otherwise the path of the chosen pair, or null if it is not chosen.
    /// </summary>
    public string? ChoiceToolTip
    {
        get
        {
            // A construction mapped to instances always gets the same-product hint, even when a
            // pair is chosen; the chosen path is shown only for unmapped constructions.
            if (OldConstruction.MappedInstanceNames.Count > 0)
                return string.Format(CultureInfo.CurrentCulture, Strings.ReplaceRootOnlySameProductHint, OldConstruction.ProductName);

            if (_selectedOption == null || _selectedOption.FullPath.Length <= 0)
                return null;

            return _selectedOption.FullPath;
        }
    }

    /// <summary>
    /// Gets whether this row has the choice of places.
    /// </summary>
    public bool HasChoice => Options.Count > 0;

    /// <summary>
    /// Gets the option of the new place choosen for this row's old construction.
    /// </summary>
    public PairOptionViewModel? SelectedOption
    {
        get => _selectedOption;
        set
        {
            // Reselecting the same option does nothing, and a disabled option is refused, so the
            // view keeps the previous selection and no analysis is started for it; null is
            // accepted and clears the choice.
            if (ReferenceEquals(_selectedOption, value) || value != null && !value.IsEnabled)
                return;
            _selectedOption = value;
            OnPropertyChanged(nameof(SelectedOption));
            OnPropertyChanged(nameof(ChoiceToolTip));

            // The callback runs after the property notifications, so the owner sees the new
            // selection when it analyzes the pair; the remarks stay those of the previous pair
            // until ShowRemarks is called.
            _onPairChosen();
        }
    }

    /// <summary>
    /// Gets the status of this row.
    /// </summary>
    public ReplacementRowStatus Status
    {
        get
        {
            // A row with no options has not been analyzed, so its remarks, if any, are not
            // counted.
            if (!HasChoice)
                return ReplacementRowStatus.NotAnalyzed;

            var result = ReplacementRowStatus.Ok;
            // The first error decides the status at once; warnings only lower Ok to Warning, so
            // the order of remarks does not change the result.
            foreach (var remark in Remarks)
            {
                if (remark.Level == ReplacementRemarkLevel.Error)
                    return ReplacementRowStatus.Error;
                if (remark.Level == ReplacementRemarkLevel.Warning)
                    result = ReplacementRowStatus.Warning;
            }
            return result;
        }
    }

    /// <summary>
    /// Gets the title of the details section: which places are compared for this row.
    /// </summary>
    public string DetailsTitle
    {
        get
        {
            if (!HasChoice)
                return string.Empty;

            // When options exist but none gives a place, the title names the source against the
            // "no pair" text instead of staying empty.
            var targetName = TryGetPair(out var pair) ? pair.Path.Text : Strings.ReplaceRootNoPairTitle;
            return string.Format(CultureInfo.CurrentCulture, Strings.SourceToTarget, Name, targetName);
        }
    }

    /// <summary>
    /// Gets the old construction of this row.
    /// </summary>
    internal OldConstruction OldConstruction { get; }

    /// <summary>
    /// Gets the options of the new place choice of this row.
    /// </summary>
    public IReadOnlyList<PairOptionViewModel> Options { get; private set; } = Array.Empty<PairOptionViewModel>();

    /// <summary>
    /// Gets the remarks of the analysis of this row's currently choosen pair.
    /// </summary>
    public IReadOnlyList<ReplacementRemark> Remarks { get; private set; } = Array.Empty<ReplacementRemark>();

    /// <summary>
    /// Gets the new place being the pair of the old construction of this row, or null if it is not determined.
    /// </summary>
    internal bool TryGetPair([NotNullWhen(true)] out NewRootConstructionAnalysis.NewPlace? pair)
    {
        pair = null;
        // A selected option may still have no place, so a selection alone does not mean a pair
        // exists.
        return _selectedOption != null && _selectedOption.TryGetPlace(out pair);
    }

    /// <summary>
    /// Shows the choice of the pair for this row from the given options, selecting the suggested option if it is not null.
    /// </summary>
    internal void ShowChoice(IReadOnlyList<PairOptionViewModel> options, PairOptionViewModel? suggestedOption)
    {
        Guard.ThrowIf.Argument.IsNull(options);

        Options = options;
        // The field is set directly, bypassing the SelectedOption setter, so the suggestion is
        // neither checked for being enabled nor reported through the pair-chosen callback.
        _selectedOption = suggestedOption;

        // An empty property name tells WPF bindings that every property of this row changed.
        OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Hides the choice of the pair of this row.
    /// </summary>
    internal void HideChoice()
    {
        Options = Array.Empty<PairOptionViewModel>();
        _selectedOption = null;
        // Remarks are cleared together with the options so that no stale analysis stays on a row
        // without a choice.
        Remarks = Array.Empty<ReplacementRemark>();

        OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Shows the remarks of the analysis of this row's currently choosen pair.
    /// </summary>
    internal void ShowRemarks(IReadOnlyList<ReplacementRemark> remarks)
    {
        Guard.ThrowIf.Argument.IsNull(remarks);

        Remarks = remarks;
        OnPropertyChanged(nameof(Remarks));
        // Status and DetailsTitle are computed from the remarks and the pair, so they are raised
        // here as well.
        OnPropertyChanged(nameof(Status));
        OnPropertyChanged(nameof(DetailsTitle));
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
