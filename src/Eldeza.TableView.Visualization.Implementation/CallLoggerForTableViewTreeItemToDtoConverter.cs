/*
 * Wraps an ITableViewTreeItemToDtoConverter so that each conversion from a tree item to a profile,
 * group, column reflection or filter object is logged, timed and forwarded unchanged to the
 * wrapped converter. Every public method passes its name, a rendered argument text and a lambda
 * calling the wrapped converter to the single generic Invoke helper. The helper logs the call,
 * measures it, logs the produced object and returns it. On failure it logs the exception and
 * rethrows it. Only the converter and the logger supplied to the constructor are held.
 */
using Eldeza.Functional;
using Eldeza.Interceptors;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.TableView.Visualization.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForTableViewTreeItemToDtoConverter : ITableViewTreeItemToDtoConverter
{
    private const string MethodNamePrefix = "Eldeza.TableView.Visualization.Implementation.TableViewTreeItemToDtoConverter.";

    private readonly ITableViewTreeItemToDtoConverter _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Both dependencies are checked for null before being stored.
    /// </summary>
    internal CallLoggerForTableViewTreeItemToDtoConverter(ITableViewTreeItemToDtoConverter decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = decorated;
    }

    public TableViewProfile CreateProfile(TableViewProfileRootTreeItem rootItem)
    {
        return Invoke(
            nameof(CreateProfile),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewProfileRootTreeItem rootItem = {rootItem} ",
            () => _decorated.CreateProfile(rootItem));
    }

    public TableViewGroup CreateGroup(TableViewGroupTreeItemBase groupItem)
    {
        return Invoke(
            nameof(CreateGroup),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupTreeItemBase groupItem = {groupItem} ",
            () => _decorated.CreateGroup(groupItem));
    }

    public TableViewColumnReflection CreateColumnReflection(TableViewColumnReflectionTreeItem reflectionItem)
    {
        return Invoke(
            nameof(CreateColumnReflection),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem reflectionItem = {reflectionItem} ",
            () => _decorated.CreateColumnReflection(reflectionItem));
    }

    public TableViewFilter CreateFilter(TableViewFilterTreeItem filterItem)
    {
        return Invoke(
            nameof(CreateFilter),
            $"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem filterItem = {filterItem} ",
            () => _decorated.CreateFilter(filterItem));
    }

    /// <summary>
    /// All four conversions return a value, so one generic helper covers them. The produced object
    /// is logged as it is and then returned unchanged. A converter exception is logged at Warning
    /// level and rethrown with a bare throw, which keeps its stack trace.
    /// </summary>
    private TResult Invoke<TResult>(string shortMethodName, string arguments, Func<TResult> call)
    {
        string methodName = MethodNamePrefix + shortMethodName;
        _logger.Debug("{MethodName} is called {Arguments}", methodName, new StringBuilder(arguments).ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            TResult result = call();
            stopwatch.Stop();
            // The elapsed time is in whole milliseconds, and this entry is written only when the
            // conversion completes without throwing.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
