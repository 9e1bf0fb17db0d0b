/*
 * Confirms, saves or rejects closing the parent window of a template configuration editor. Once
 * the control is loaded, it takes the view model from the window's DataContext and subscribes to
 * the window's Closing event. On closing, a state snapshot from the view model decides what
 * happens: unsaved changes prompt Yes/No/Cancel, and an error with no changes prompts OK/Cancel.
 * The Save button uses the same snapshot and save path but never closes the window. Every prompt
 * goes through the view model's modal window service, with the parent window as owner.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.TemplateConfigurationTreeView;

public sealed partial class EditTemplateConfigurationCompletionControl : UserControl
{
    public static readonly DependencyProperty ErrorTextProperty = DependencyProperty.Register(
        nameof(ErrorText),
        typeof(string),
        typeof(EditTemplateConfigurationCompletionControl),
        new FrameworkPropertyMetadata(default(string))
    );

    public static readonly DependencyProperty DataLoadedProperty = DependencyProperty.Register(
        nameof(DataLoaded),
        typeof(bool),
        typeof(EditTemplateConfigurationCompletionControl),
        new FrameworkPropertyMetadata(true)
    );

    /// <summary>
    /// Text of the Yes/No/Cancel prompt shown when closing with unsaved changes. The setter's null
    /// check runs only through the CLR property, because WPF bindings call SetValue directly.
    /// </summary>
    public static readonly DependencyProperty SaveChangesQuestionProperty = DependencyProperty.Register(
        nameof(SaveChangesQuestion),
        typeof(string),
        typeof(EditTemplateConfigurationCompletionControl),
        new FrameworkPropertyMetadata(string.Empty)
    );

    /// <summary>
    /// Message shown when the state has errors but no changes, both on closing and on the Save
    /// button.
    /// </summary>
    public static readonly DependencyProperty ErrorWithoutChangesMessageProperty = DependencyProperty.Register(
        nameof(ErrorWithoutChangesMessage),
        typeof(string),
        typeof(EditTemplateConfigurationCompletionControl),
        new FrameworkPropertyMetadata(string.Empty)
    );

    /// <summary>
    /// Set in OnLoaded and read only through ViewModel, so any handler that runs before Loaded
    /// throws instead of using null.
    /// </summary>
    private IConcurrentEditTemplateConfigurationTreeViewModel _viewModel;
    /// <summary>
    /// Owner of every message box, and null until the control is loaded.
    /// </summary>
    private Window? _parentWindow;

    public EditTemplateConfigurationCompletionControl()
    {
        InitializeComponent();
        Loaded += OnLoaded;
    }

    private IConcurrentEditTemplateConfigurationTreeViewModel ViewModel
    {
        get
        {
            Guard.ThrowIf.Field.IsNull(_viewModel);

            return _viewModel;
        }
    }

    /// <summary>
    /// The window and its DataContext are resolved here rather than in the constructor because the
    /// control is not yet in a window when it is constructed.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        _parentWindow = Window.GetWindow(this);
        Guard.ThrowIf.Variable.IsNull(_parentWindow);

        _parentWindow.Closing += WindowOnClosing;

        // Closing is already subscribed at this point, so a window with the wrong DataContext type
        // throws here but still has the handler attached.
        _viewModel = _parentWindow.DataContext as IConcurrentEditTemplateConfigurationTreeViewModel ??
                     throw new InvalidOperationException("Unexpected type of DataContext");
    }

    private void WindowOnClosing(object sender, CancelEventArgs e)
    {
        bool canClose = EvaluateContentStateAndResolveClosing();
        // Setting Cancel to true keeps the window open.
        e.Cancel = !canClose;
    }

    /// <summary>
    /// Decision table: changed goes to the save prompt; unchanged with no error closes at once;
    /// unchanged with an error closes only if the user does not answer Cancel.
    /// </summary>
    private bool EvaluateContentStateAndResolveClosing()
    {
        ITemplateConfigurationState state = ViewModel.GetCurrentState();

        if (state.IsChanged)
        {
            return AskSaveAndResolveClosing(state);
        }

        if (!state.HasError)
        {
            return true;
        }

        MessageBoxResult answer = ShowErrorMessage(ErrorWithoutChangesMessage, MessageBoxButton.OKCancel);

        return answer != MessageBoxResult.Cancel;
    }

    /// <summary>
    /// Cancel keeps the window open and No closes it without saving. Yes closes it only when
    /// TrySaveWithoutErrors succeeds, so a state with errors shows the fix-errors message and stays
    /// open. The default arm also treats None or any other result as close.
    /// </summary>
    private bool AskSaveAndResolveClosing(ITemplateConfigurationState contentState)
    {
        MessageBoxResult answer = AskAboutSave();

        return answer switch
        {
            MessageBoxResult.Cancel => false,
            MessageBoxResult.Yes    => TrySaveWithoutErrors(contentState),
            _                       => true
        };
    }

    /// <summary>
    /// When nothing changed and there is no error, clicking does nothing at all.
    /// </summary>
    private void SaveButton_OnClick(object sender, RoutedEventArgs e)
    {
        ITemplateConfigurationState state = ViewModel.GetCurrentState();

        if (state.IsChanged)
        {
            TrySaveWithoutErrors(state);
        }
        else if (state.HasError)
        {
            ShowErrorMessage(ErrorWithoutChangesMessage, MessageBoxButton.OK);
        }
    }

    /// <summary>
    /// Errors block the save with a message before TrySave is reached. Otherwise the result is
    /// whatever the state's TrySave returns.
    /// </summary>
    private bool TrySaveWithoutErrors(ITemplateConfigurationState state)
    {
        if (state.HasError)
        {
            ShowErrorMessage(TemplateConfigurationTreeView.Resources.Strings.FixErrorsBeforeSaving,
                MessageBoxButton.OK);

            return false;
        }

        return state.TrySave();
    }

    private MessageBoxResult AskAboutSave()
    {
        return ViewModel.ModalWindowService.ShowMessageBox(
            SaveChangesQuestion,
            TemplateConfigurationTreeView.Resources.Strings.SavingData,
            MessageBoxButton.YesNoCancel,
            MessageBoxImage.Warning,
            MessageBoxResult.None,
            _parentWindow
        );
    }

    private MessageBoxResult ShowErrorMessage(string text, MessageBoxButton buttons)
    {
        return ViewModel.ModalWindowService.ShowMessageBox(
            text,
            TemplateConfigurationTreeView.Resources.Strings.Error,
            buttons,
            MessageBoxImage.Error,
            MessageBoxResult.None,
            _parentWindow
        );
    }

    #region Common properties

    public string ErrorText
    {
        get => (string)GetValue(ErrorTextProperty);
        set => SetValue(ErrorTextProperty, value);
    }

    public bool DataLoaded
    {
        get => (bool)GetValue(DataLoadedProperty);
        set => SetValue(DataLoadedProperty, value);
    }

    public string SaveChangesQuestion
    {
        get => (string)GetValue(SaveChangesQuestionProperty);
        set
        {
            // Rejects null so the prompt text is never null when set through this property.
            Guard.ThrowIf.Argument.IsNull(value);
            SetValue(SaveChangesQuestionProperty, value);
        }
    }

    public string ErrorWithoutChangesMessage
    {
        get => (string)GetValue(ErrorWithoutChangesMessageProperty);
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            SetValue(ErrorWithoutChangesMessageProperty, value);
        }
    }

    #endregion
}
