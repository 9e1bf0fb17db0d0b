/*
 * Wraps an ITableViewStructureCopier so that every interface call is logged and timed, then
 * forwarded unchanged to the wrapped instance. Each public method renders its arguments into one
 * text and passes it to one of the two Invoke helpers, together with its method name and a lambda
 * that calls the wrapped copier. The Func overload serves the Can... queries and hands their bool
 * back. The Action overload serves the copy, paste and buffer-update commands. The wrapped copier
 * and the logger are fixed in the constructor and shared by all calls, and no other state is kept,
 * so calls may arrive in any order the wrapped copier accepts.
 */
using Eldeza.Functional;
using Eldeza.Interceptors;
using Eldeza.Sorter;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using System.Windows;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this class's methods, so stepping into a call
/// goes past the logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForTableViewStructureCopier : ITableViewStructureCopier
{
    /// <summary>
    /// Prepended to each short method name to form the logged name, for example the prefix followed
    /// by CopyFilter. The text names the wrapped implementation type, not this proxy.
    /// </summary>
    private const string MethodNamePrefix = "Eldeza.TableView.Visualization.Implementation.TableViewStructureCopier.";

    /// <summary>
    /// Receives every forwarded call; the proxy does not alter its results or the exceptions it
    /// throws.
    /// </summary>
    private readonly ITableViewStructureCopier _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForTableViewStructureCopier(ITableViewStructureCopier decorated, ILogger logger)
    {
        // Both dependencies are checked for null first, so a bad construction fails here instead
        // of at the first logged call.
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = decorated;
    }

    public bool CanCopyGroupReflection(TableViewGroupReflectionTreeItem groupReflectionTreeItem)
    {
        return Invoke(
            nameof(CanCopyGroupReflection),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem groupReflectionTreeItem = {groupReflectionTreeItem} ",
            () => _decorated.CanCopyGroupReflection(groupReflectionTreeItem));
    }

    public void CopyGroupReflection(TableViewGroupReflectionTreeItem groupReflectionTreeItem)
    {
        Invoke(
            nameof(CopyGroupReflection),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem groupReflectionTreeItem = {groupReflectionTreeItem} ",
            () => _decorated.CopyGroupReflection(groupReflectionTreeItem));
    }

    public bool CanPasteGroupReflection()
    {
        // The method has no parameters, so the "is called" entry is logged with an empty argument
        // text.
        return Invoke(
            nameof(CanPasteGroupReflection),
            string.Empty,
            () => _decorated.CanPasteGroupReflection());
    }

    public void PasteGroupReflection(TableViewGroupReflectionTreeItem destination, Window? parentWindow)
    {
        // With two parameters, the argument text is built in pieces, and each piece ends with a
        // space, giving "...destination = D System.Windows.Window? parentWindow = W ". A null
        // parentWindow interpolates as an empty string and shows as "parentWindow = ".
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem destination = {destination} ");
        arguments.Append($"System.Windows.Window? parentWindow = {parentWindow} ");

        Invoke(
            nameof(PasteGroupReflection),
            arguments.ToString(),
            () => _decorated.PasteGroupReflection(destination, parentWindow));
    }

    public bool CanCopyFilter(TableViewFilterTreeItem filterItem)
    {
        return Invoke(
            nameof(CanCopyFilter),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem filterItem = {filterItem} ",
            () => _decorated.CanCopyFilter(filterItem));
    }

    public void CopyFilter(TableViewFilterTreeItem filterItem)
    {
        Invoke(
            nameof(CopyFilter),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem filterItem = {filterItem} ",
            () => _decorated.CopyFilter(filterItem));
    }

    public bool CanPasteFilter(TableViewGroupTreeItemBase destination)
    {
        return Invoke(
            nameof(CanPasteFilter),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupTreeItemBase destination = {destination} ",
            () => _decorated.CanPasteFilter(destination));
    }

    public void PasteFilter(TableViewGroupTreeItemBase destination)
    {
        Invoke(
            nameof(PasteFilter),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupTreeItemBase destination = {destination} ",
            () => _decorated.PasteFilter(destination));
    }

    public bool CanCopyGroup(TableViewGroupTreeItemBase groupItem)
    {
        return Invoke(
            nameof(CanCopyGroup),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupTreeItemBase groupItem = {groupItem} ",
            () => _decorated.CanCopyGroup(groupItem));
    }

    public void CopyGroup(TableViewGroupTreeItemBase groupItem)
    {
        Invoke(
            nameof(CopyGroup),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupTreeItemBase groupItem = {groupItem} ",
            () => _decorated.CopyGroup(groupItem));
    }

    public bool CanPasteGroup()
    {
        return Invoke(
            nameof(CanPasteGroup),
            string.Empty,
            () => _decorated.CanPasteGroup());
    }

    public void PasteGroup(TableStructureTreeItem destination)
    {
        Invoke(
            nameof(PasteGroup),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableStructureTreeItem destination = {destination} ",
            () => _decorated.PasteGroup(destination));
    }

    public void PasteInnerGroup(TableViewConsiderableGroupTreeItem destination, Window? parentWindow)
    {
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewConsiderableGroupTreeItem destination = {destination} ");
        arguments.Append($"System.Windows.Window? parentWindow = {parentWindow} ");

        Invoke(
            nameof(PasteInnerGroup),
            arguments.ToString(),
            () => _decorated.PasteInnerGroup(destination, parentWindow));
    }

    public void UpdateBuffers(TableViewTranslationMap translatingMap)
    {
        Invoke(
            nameof(UpdateBuffers),
            $"Eldeza.TableView.TableViewTranslationMap translatingMap = {translatingMap} ",
            () => _decorated.UpdateBuffers(translatingMap));
    }

    /// <summary>
    /// Path for methods with a result. It logs the call at Debug level, runs the forwarded call
    /// under a stopwatch, and logs the returned value and the elapsed time before handing the value
    /// back unchanged.
    /// </summary>
    private TResult Invoke<TResult>(string shortMethodName, string arguments, Func<TResult> call)
    {
        string methodName = MethodNamePrefix + shortMethodName;
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);

        var stopwatch = Stopwatch.StartNew();
        try
        {
            TResult result = call();
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number, so a call that takes 0.4 ms is logged as 0
            // ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // Any exception is logged at Warning level and rethrown with a bare throw, which keeps
            // its original stack trace, so the caller sees exactly what the wrapped copier raised.
            // No elapsed time is logged on this path.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Same sequence for void methods, except that the completion entry carries no return value.
    /// </summary>
    private void Invoke(string shortMethodName, string arguments, Action call)
    {
        string methodName = MethodNamePrefix + shortMethodName;
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);

        var stopwatch = Stopwatch.StartNew();
        try
        {
            call();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
