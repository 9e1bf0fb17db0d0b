/*
 * Backs the post-summation parameters dialog: it holds the mask being edited, splits it into
 * substrings for display, and validates it on demand. The view reports edits through SaveMask and
 * MaskIsChanged. CheckMaskCommand then raises MaskChanged, and if the mask changed since the last
 * check it rejects masks with unavailable elements or without the sum placeholder; otherwise it
 * compiles the mask to a string-returning expression. The outcome is exposed through MaskStatus
 * and Error, which also serves IDataErrorInfo. A non-modal functions window inserts function names
 * into the mask through FunctionAdded.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEvaluator;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Resources;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableViewPostSummationParametersViewModel :
    ITableViewPostSummationParametersViewModel,
    IDataErrorInfo
{
    /// <summary>
    /// CanHandle looks up the exact Type of its generic argument here, so only these four substring
    /// kinds are accepted.
    /// </summary>
    private static readonly ConstantSet<Type> HandleableMaskSubstrings =
        ConstantSet.Create<Type>(typeof(CounterMaskSubstring),
                                 typeof(NewLineMaskSubstring),
                                 typeof(SumMaskSubstring),
                                 typeof(TextMaskSubstring));

    /// <summary>
    /// A mask counts as containing the sum only if its text holds this literal placeholder.
    /// </summary>
    private const string SumInlineIndex = "{s0}";

    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
    private readonly INonModalWindowService _nonModalWindowService;
    private readonly IConcurrentFunctionsViewModel _functionsViewModel;
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    private readonly IConcurrentTableViewMaskToSubstringsConverter _maskToSubstringsConverter;
    private readonly IConcurrentTableViewMaskToExpressionConverter _maskToExpressionConverter;

    private PostSummationMaskStatus _maskStatus;
    private System.Windows.Window _functionsWindow;
    /// <summary>
    /// Starts true so the check command is enabled before any edit; CheckMask clears it and
    /// MaskIsChanged sets it again.
    /// </summary>
    private bool _maskIsChanged = true;
    /// <summary>
    /// Set by SaveMask; while it is true, CheckMask reports unavailable elements.
    /// </summary>
    private bool _maskContainsSubstringsWithError;
    private string _error = string.Empty;
    private MaskWithDependencies _maskWithDependencies;

    public TableViewPostSummationParametersViewModel(
        TableViewPostSummationMask initialMask,
        IConcurrentExpressionEvaluator expressionEvaluator,
        INonModalWindowService nonModalWindowService,
        IConcurrentFunctionsViewModel functionsViewModel,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        ITableViewCountersViewModel countersViewModel,
        IConcurrentTableViewMaskToSubstringsConverter maskToSubstringsConverter,
        IConcurrentTableViewMaskToExpressionConverter maskToExpressionConverter)
    {
        Guard.ThrowIf.Argument.IsNull(maskToExpressionConverter, nameof(maskToExpressionConverter));
        Guard.ThrowIf.Argument.IsNull(maskToSubstringsConverter, nameof(maskToSubstringsConverter));
        Guard.ThrowIf.Argument.IsNull(initialMask, nameof(initialMask));
        Guard.ThrowIf.Argument.IsNull(countersViewModel, nameof(countersViewModel));
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        Guard.ThrowIf.Argument.IsNull(functionsViewModel, nameof(functionsViewModel));
        Guard.ThrowIf.Argument.IsNull(nonModalWindowService, nameof(nonModalWindowService));
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));

        _expressionEvaluator = expressionEvaluator;
        _nonModalWindowService = nonModalWindowService;
        _functionsViewModel = functionsViewModel;
        _typeDefinitionSchema = typeDefinitionSchema;
        CountersViewModel = countersViewModel;
        _maskToSubstringsConverter = maskToSubstringsConverter;
        _maskToExpressionConverter = maskToExpressionConverter;
        // The mask is treated as unchecked until CheckMask succeeds.
        _maskStatus = PostSummationMaskStatus.Invalid;
        _maskWithDependencies = new MaskWithDependencies(initialMask);
        SummationKind = initialMask.SummationKind;
        CheckMaskCommand = new RelayCommand(_ => CanCheckMask(), _ => CheckMask());
        // The functions command is enabled only while no functions window is open, so the command
        // opens at most one at a time.
        ShowFunctionsListCommand = new RelayCommand(_ => _functionsWindow is null, _ => ShowFunctionsList());
    }

    public ITableViewCountersViewModel CountersViewModel { get; }

    public ICommand CheckMaskCommand { get; }

    public ICommand ShowFunctionsListCommand { get; }

    public SummationKind SummationKind { get; }

    /// <summary>
    /// Recomputed on every read from the current mask and counter names.
    /// </summary>
    public IEnumerable<Visualization.Substrings.IMaskSubstring> MaskSubstrings =>
        _maskToSubstringsConverter.SplitToSubstrings(_maskWithDependencies, CountersViewModel.CountersNames).AsEnumerable();

    /// <summary>
    /// Built from the mask SaveMask stored last, or from the initial mask if SaveMask was never
    /// called.
    /// </summary>
    public TableViewPostSummationMask PostSummationMask => _maskWithDependencies.ToPostSummationMask();

    public PostSummationMaskStatus MaskStatus
    {
        get => _maskStatus;
        // Raises PropertyChanged on every assignment, even when the status does not change.
        set
        {
            _maskStatus = value;
            OnPropertyChanged();
        }
    }

    public string Error
    {
        get => _error;
        private set
        {
            _error = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Every column gets the same message, so any bound property shows the current mask error.
    /// </summary>
    public string this[string columnName] => Error;

    public event EventHandler<string>? FunctionAdded;

    public event EventHandler? MaskChanged;

    public void SaveMask(ConstantList<Visualization.Substrings.IMaskSubstring> maskSubstrings, bool invalidSubstringIsMet)
    {
        // Throws when the list reports through IsValid that it is not initialized.
        Guard.ThrowIf.Argument.IsStructNotInitialized(maskSubstrings.IsValid, nameof(maskSubstrings));

        // The error flag is replaced on each save, either from the caller's flag or from any
        // substring marked with an error; the status is left alone until the next check.
        _maskContainsSubstringsWithError = invalidSubstringIsMet || maskSubstrings.Any(substring => substring.HasError);
        _maskWithDependencies = _maskToSubstringsConverter.BuildTableViewMask(maskSubstrings);
    }

    public void MaskIsChanged()
    {
        _maskIsChanged = true;
        // Clears the error only when one is shown, which avoids a needless change notification;
        // the status always drops back to Invalid until the next check.
        if (!string.IsNullOrEmpty(Error))
        {
            Error = string.Empty;
        }

        MaskStatus = PostSummationMaskStatus.Invalid;
    }

    public CountersNames GetCountersNames()
    {
        return CountersViewModel.CountersNames;
    }

    public InstanceId GetGlobalCounterId()
    {
        return CountersViewModel.GlobalCounterId;
    }

    /// <summary>
    /// Always succeeds and reports the kind fixed at construction.
    /// </summary>
    public bool TryGetSummationKind(out SummationKind summationKind)
    {
        summationKind = SummationKind;
        return true;
    }

    private bool CanCheckMask()
    {
        return _maskIsChanged;
    }
    private void CheckMask()
    {
        // Raised before the guard, so subscribers run on every command execution even when the
        // check itself is skipped.
        MaskChanged?.Invoke(this, EventArgs.Empty);
        if (!CanCheckMask())
        {
            return;
        }

        // Cleared before validation, so a failed check is not repeated until MaskIsChanged is
        // called again.
        _maskIsChanged = false;
        // Checks run in a fixed order: unavailable elements, then the missing sum, then
        // compilation; the first failure sets both status and message.
        if (_maskContainsSubstringsWithError)
        {
            MaskStatus = PostSummationMaskStatus.Invalid;
            Error = Resources.Strings.MaskContainsUnavailableElements;
            return;
        }

        if (!IsMaskContainsSum())
        {
            MaskStatus = PostSummationMaskStatus.SumIsMissing;
            Error = Resources.Strings.SumElementIsMissing;
            return;
        }

        MaskStatus = TryCompileMask(out var error);
        Error = error;
    }

    private bool IsMaskContainsSum()
    {
        // Null or empty mask text has no sum. Example: "Total: {s0}" passes and "Total" does not;
        // matching is ordinal, so culture plays no part.
        if (string.IsNullOrEmpty(_maskWithDependencies.Mask))
        {
            return false;
        }

        return _maskWithDependencies.Mask!.Contains(SumInlineIndex, StringComparison.Ordinal);
    }

    private PostSummationMaskStatus TryCompileMask(out string error)
    {
        // The mask's expression is completed with a sample sum of the summation's type; on failure
        // the message names that type.
        if (!_maskToExpressionConverter.GetOrCreateExpressionByMask(_maskWithDependencies)
                                       .TryFinishConversion(GetCheckedSum(SummationKind), GetSumType(SummationKind), out var transformedExpression, out var parameters))
        {
            error = GetErrorString();
            return PostSummationMaskStatus.Invalid;
        }

        // The completed expression must compile to a string with the parameters produced above.
        if (!_expressionEvaluator.TryCompile(transformedExpression, new ExpressionEvaluationContext(parameters, null), typeof(string)))
        {
            error = GetErrorString();
            return PostSummationMaskStatus.Invalid;
        }

        error = string.Empty;
        return PostSummationMaskStatus.Valid;
    }

    private string GetErrorString()
    {
        // Both compile failures give this message; it names the localized type of the sum, which
        // is string for text summations and double otherwise.
        return Strings.PostSummationMaskIsInvalid(_typeDefinitionSchema.GetTypeDefinition(GetSumType(SummationKind)).LocalizedName);
    }

    /// <summary>
    /// A textual summation gives a string-typed sum; every other kind gives double.
    /// </summary>
    private static Type GetSumType(SummationKind summationKind)
    {
        return summationKind switch
        {
            SummationKind.Text => typeof(string),
            _ => typeof(double)
        };
    }

    /// <summary>
    /// The sum the check compiles the mask with: an empty text or zero, of the kind's sum type; only its type takes part
    /// in the check.
    /// </summary>
    private static object GetCheckedSum(SummationKind summationKind)
    {
        return summationKind == SummationKind.Text ? string.Empty : 0d;
    }

    /// <summary>
    /// Whether the mask takes pieces of the given kind: counters, line breaks, the sum and text.
    /// </summary>
    public bool CanHandle<TMaskSubstring>() where TMaskSubstring : Visualization.Substrings.IMaskSubstring
    {
        return HandleableMaskSubstrings.Contains(typeof(TMaskSubstring));
    }

    private void ShowFunctionsList()
    {
        // AddFunctionToMask is handed to the functions window as its callback; closing the window
        // resets the field, which re-enables the command.
        _functionsWindow = new FunctionsWindow(_functionsViewModel, AddFunctionToMask);
        _functionsWindow.Closed += (_, _) => _functionsWindow = null;
        _nonModalWindowService.ShowOnOwner(_functionsWindow);
    }

    private void AddFunctionToMask(string functionName)
    {
        // Example: a function named Sum is offered to the mask as Sum().
        var functionInlineText = functionName + "()";
        FunctionAdded?.Invoke(this, functionInlineText);
    }

    public void CloseFunctionsWindow()
    {
        // Does nothing when no functions window is open.
        _functionsWindow?.Close();
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
