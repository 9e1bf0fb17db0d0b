/*
 * Wraps a single-rule view model so that each property read and write is logged at Debug level on
 * entry and on return, with the returned value and elapsed milliseconds. When the wrapped member
 * throws, the proxy logs at Warning level and rethrows. Unlike the edit-rules proxy, it takes the
 * target already typed, so no cast happens. It does not implement INotifyPropertyChanged, so
 * change notifications from the wrapped rule view model are not exposed through it. Each member
 * follows the same order: build the name and arguments, log, start the stopwatch, delegate, stop,
 * log.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForJointElementSelectionRuleViewModel : Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IJointElementSelectionRuleViewModel
{
    /// <summary>
    /// The only target; every member reads or writes through it.
    /// </summary>
    private readonly Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IJointElementSelectionRuleViewModel __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// A null target or logger throws before any field is set.
    /// </summary>
    internal CallLoggerForJointElementSelectionRuleViewModel(Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IJointElementSelectionRuleViewModel __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.JointElementsSelectionProfile.Visualization.TreeItems.IJointElementSelectionRuleItem RuleItem
    {
        get
        {
            // Names the wrapped implementation's accessor rather than this proxy.
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.JointElementSelectionRuleViewModel.get_RuleItem";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            // Getters take no arguments, so the builder stays empty and Arguments logs as an empty
            // string.
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                // The wrapped getter runs inside the try, so its exceptions reach the Warning log
                // before being rethrown.
                var sharedArgumentsTokenResult4 = __item0.RuleItem;
                sharedArgumentsTokenStopwatch2.Stop();
                // The stopwatch stops before this log call, so the measured time excludes logging;
                // the returned item is passed to the logger as ReturnValue.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                // Only failures log at Warning, and the bare throw keeps the original stack trace
                // for callers.
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Returns the wrapped view model's property-grid view model unwrapped, so calls made on it are
    /// not logged by this proxy.
    /// </summary>
    public Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IConcurrentJointElementsSelectionProfilePropertyGridViewModel PropertyGridViewModel
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.JointElementSelectionRuleViewModel.get_PropertyGridViewModel";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.PropertyGridViewModel;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Only reading the command is logged; running it goes straight to the returned command object.
    /// </summary>
    public System.Windows.Input.ICommand RemoveRuleCommand
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.JointElementSelectionRuleViewModel.get_RemoveRuleCommand";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.RemoveRuleCommand;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Same logged read as RemoveRuleCommand; duplication itself runs in the returned command,
    /// outside this proxy.
    /// </summary>
    public System.Windows.Input.ICommand DuplicateRuleCommand
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.JointElementSelectionRuleViewModel.get_DuplicateRuleCommand";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.DuplicateRuleCommand;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// The only read-write member here, and both accessors log, so every change writes an entry
    /// line and a return line.
    /// </summary>
    public bool IsExpanded
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.JointElementSelectionRuleViewModel.get_IsExpanded";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.IsExpanded;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }

        set
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.JointElementSelectionRuleViewModel.set_IsExpanded";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            // A bool interpolates as True or False, so expanding logs "bool value = True ".
            sharedArgumentsTokenArgumentBuilder1.Append($"bool value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                // The timing covers only the wrapped setter. A property-changed notification
                // raised by the wrapped object is not relayed by this class.
                __item0.IsExpanded = value;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }
}
