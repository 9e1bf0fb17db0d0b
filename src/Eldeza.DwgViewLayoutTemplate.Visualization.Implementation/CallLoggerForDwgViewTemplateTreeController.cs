/*
 * Wraps an IDwgViewTemplateTreeController so that each call made through the interface is logged
 * and then handed unchanged to the wrapped controller. Every public method follows one pattern. It
 * names the operation and renders its arguments into text with a StringBuilder. It writes a Debug
 * entry, then times the inner call with a Stopwatch. It then logs either the return value with the
 * elapsed milliseconds or, on failure, a Warning carrying the exception before rethrowing it. The
 * only state is the inner controller and the logger, both set once in the constructor, so calls
 * may come in any order the wrapped controller accepts.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Prisarix.Common.Logging;

#nullable enable
#pragma warning disable
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these bodies and into the wrapped
    /// controller, so a breakpoint must be placed inside this class to stop here. The class adds no
    /// behaviour of its own beyond logging and timing around each forwarded call.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForDwgViewTemplateTreeController : global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.IDwgViewTemplateTreeController
    {
        /// <summary>
        /// The wrapped controller that does the real work. Every method passes its arguments here
        /// unchanged and returns its result or exception unchanged. It is readonly and non-null
        /// once construction succeeds.
        /// </summary>
        private readonly global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.IDwgViewTemplateTreeController __item0;
        /// <summary>
        /// Receives the Debug entries on entry and exit and the Warning entry on failure. It is
        /// shared by all methods and never replaced.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both dependencies are required, and there is no other constructor, so a proxy never
        /// exists without a controller to forward to and a logger to write to.
        /// </summary>
        internal CallLoggerForDwgViewTemplateTreeController(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.IDwgViewTemplateTreeController __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // The guards run before any field is assigned, so a null argument throws before a
            // partly built object can exist. The logger is checked only after the controller
            // passes.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Forwards the request to build a root tree item from a template. The template is logged
        /// through its ToString. The returned root goes to the logger as the ReturnValue argument,
        /// so how it appears depends on how the logger renders that object.
        /// </summary>
        public global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem BuildTree(global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate template)
        {
            // The logged name is the wrapped controller's method, not this proxy's, so entries
            // read as if the inner controller had written them. This string must be kept in step
            // by hand if the method is renamed.
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.BuildTree";
            var argsText = new global::System.Text.StringBuilder();
            // Interpolation calls ToString on the argument, and a null argument renders as empty
            // text, giving "template = " with nothing after it. The text is built before the
            // logger is called, so this ToString runs on every call whether or not Debug output is
            // enabled.
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate template = {template} ");
            // Method name and argument text are passed as template arguments rather than joined
            // into the message, so the message text stays the same for every call.
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            // The stopwatch starts after the entry log, so the measured time covers the inner call
            // and excludes argument formatting and logging.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // An exception from the inner controller skips the stop and the exit entry and
                // goes straight to the catch.
                var result = this.__item0.BuildTree(template);
                // Stopped before the exit entry so the time spent writing that entry is not
                // counted.
                stopwatch.Stop();
                // ElapsedMilliseconds is a whole number, so a call taking 0.4 ms is reported as 0
                // ms and one taking 12.9 ms as 12 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                // On failure only the name and the exception are logged, without an elapsed time.
                // The stopwatch is left running and discarded.
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see the inner controller's failure as if no proxy were in between.
                throw;
            }
        }

        /// <summary>
        /// Works the other way from BuildTree: forwards the request to turn a root tree item back
        /// into a template, logging the root on entry and the produced template on exit.
        /// </summary>
        public global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate ExtractTemplate(global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem root)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.ExtractTemplate";
            var argsText = new global::System.Text.StringBuilder();
            // Each argument segment ends with a space, so when a method has several arguments
            // their segments run together in one line separated by single spaces.
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem root = {root} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            // As in every method, the timing covers only the forwarded call.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The root is passed through as received; any check on it is up to the wrapped
                // controller.
                var result = this.__item0.ExtractTemplate(root);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Query counterpart of AddGraphicalLayoutInstanceTo. The bool answer is logged as the
        /// return value, so the log shows which items were accepted. The item may be null and is
        /// passed on as is, because this proxy does no null check of its own.
        /// </summary>
        public bool CanAddGraphicalLayoutInstanceTo(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanAddGraphicalLayoutInstanceTo";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // A false result is logged and returned like any other value; only an exception
                // reaches the Warning path.
                var result = this.__item0.CanAddGraphicalLayoutInstanceTo(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Void method with three arguments. The entry log is the only record of the name and kind
        /// used, because the exit entry carries no value.
        /// </summary>
        public void AddGraphicalLayoutInstanceTo(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item, string name, global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind kind)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.AddGraphicalLayoutInstanceTo";
            var argsText = new global::System.Text.StringBuilder();
            // A null item renders as empty text, so the segment reads "item = " followed directly
            // by the next segment.
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            // A null name also renders as empty text, so in the log it cannot be told apart from
            // an empty string.
            argsText.Append($"string name = {name} ");
            // Segments follow declaration order. With a null item, name "A" and some kind K, the
            // full text is the item segment with nothing after "item = ", then "string name = A ",
            // then the kind segment ending with K's ToString and a space.
            argsText.Append($"Eldeza.ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind kind = {kind} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // There is no result to capture, so the exit entry below has only the name and
                 // elapsed time.
                 this.__item0.AddGraphicalLayoutInstanceTo(item, name, kind);
                stopwatch.Stop();
                // This exit template differs from the one used by methods that return a value,
                // which also logs the result.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", operationName, stopwatch.ElapsedMilliseconds);
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Logs the item and the bool verdict on whether it may be removed. A caller would normally
        /// consult this before RemoveGraphicalLayoutInstance, but the proxy does not enforce that
        /// order.
        /// </summary>
        public bool CanRemoveGraphicalLayoutInstance(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanRemoveGraphicalLayoutInstance";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The verdict comes entirely from the wrapped controller.
                var result = this.__item0.CanRemoveGraphicalLayoutInstance(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// The item is formatted before the call, so the entry log records the item as it was
        /// before removal. Nothing about it is logged afterwards.
        /// </summary>
        public void RemoveGraphicalLayoutInstance(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.RemoveGraphicalLayoutInstance";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // Any failure here surfaces to the caller after the Warning entry, with the tree
                 // in whatever state the inner controller left it.
                 this.__item0.RemoveGraphicalLayoutInstance(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", operationName, stopwatch.ElapsedMilliseconds);
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Logs whether an instance filter may be added under the given item. The nullable item is
        /// forwarded without inspection.
        /// </summary>
        public bool CanAddInstanceFilterTo(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanAddInstanceFilterTo";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the inner controller decides; the proxy adds nothing to the answer.
                var result = this.__item0.CanAddInstanceFilterTo(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Query for replacing an instance filter. It follows the same pattern as the add queries,
        /// and its result is logged as a bool.
        /// </summary>
        public bool CanReplaceInstanceFilterIn(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanReplaceInstanceFilterIn";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // As with the other queries, the result is logged before it is returned.
                var result = this.__item0.CanReplaceInstanceFilterIn(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Returns the created instance filter item, which is logged through the ReturnValue
        /// argument as well as handed back. The caller receives the same object the inner
        /// controller returned.
        /// </summary>
        public global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem AddInstanceFilterTo(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.AddInstanceFilterTo";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The logger receives a reference to the returned item; whether it renders the
                // object immediately is up to the logger.
                var result = this.__item0.AddInstanceFilterTo(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Logs whether a family filter may be added under the item, before either
        /// AddFamilyFilterTo overload is used.
        /// </summary>
        public bool CanAddFamilyFilterTo(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanAddFamilyFilterTo";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The answer passes through unchanged.
                var result = this.__item0.CanAddFamilyFilterTo(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// One-argument, void overload of AddFamilyFilterTo. It logs only the item on entry and the
        /// elapsed time on exit.
        /// </summary>
        public void AddFamilyFilterTo(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            // Both AddFamilyFilterTo overloads log this same operation name. Their entries differ
            // only in argument text (one argument here, two in the other) and in whether a return
            // value appears.
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.AddFamilyFilterTo";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // Dispatches to the one-argument overload of the wrapped controller.
                 this.__item0.AddFamilyFilterTo(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", operationName, stopwatch.ElapsedMilliseconds);
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Overload that also takes family facade data and returns the created filter item. Both
        /// arguments are rendered through ToString in the entry log, and the result is logged on
        /// exit.
        /// </summary>
        public global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase AddFamilyFilterTo(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item, global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.AddFamilyFilterTo";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            // A null facadeData renders as empty text, like any other null argument here.
            argsText.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Dispatches to the two-argument overload, so the overload chosen by the caller is
                // preserved.
                var result = this.__item0.AddFamilyFilterTo(item, facadeData);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Logs the item and whether its instance filter may be removed.
        /// </summary>
        public bool CanRemoveInstanceFilter(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanRemoveInstanceFilter";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The bool result is logged and returned unchanged.
                var result = this.__item0.CanRemoveInstanceFilter(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// The item is logged before removal, because the exit entry carries only timing.
        /// </summary>
        public void RemoveInstanceFilter(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.RemoveInstanceFilter";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // The proxy keeps no reference to the item after this call.
                 this.__item0.RemoveInstanceFilter(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", operationName, stopwatch.ElapsedMilliseconds);
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Family-filter counterpart of CanRemoveInstanceFilter, with identical logging.
        /// </summary>
        public bool CanRemoveFamilyFilter(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanRemoveFamilyFilter";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Result logged, then returned.
                var result = this.__item0.CanRemoveFamilyFilter(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Void removal. A Warning entry followed by the rethrow is the only trace of a failed
        /// removal.
        /// </summary>
        public void RemoveFamilyFilter(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem? item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.RemoveFamilyFilter";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // Forwards the nullable item unchanged.
                 this.__item0.RemoveFamilyFilter(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", operationName, stopwatch.ElapsedMilliseconds);
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// The move queries and moves take the narrower movable item type and are declared
        /// non-nullable, unlike the add and remove methods. The proxy still does not check for null
        /// and forwards whatever arrives.
        /// </summary>
        public bool CanMoveUp(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateMovableTreeItem item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanMoveUp";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateMovableTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whether the item can move up is decided entirely by the wrapped controller.
                var result = this.__item0.CanMoveUp(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// As with the other void methods, the entry log is the only record of which item was
        /// moved. The exit entry names no item.
        /// </summary>
        public void MoveUp(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateMovableTreeItem item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.MoveUp";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateMovableTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // Each call is timed separately, so a sequence of moves produces one entry pair
                 // per move.
                 this.__item0.MoveUp(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", operationName, stopwatch.ElapsedMilliseconds);
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Mirror of CanMoveUp for the downward direction, with identical logging.
        /// </summary>
        public bool CanMoveDown(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateMovableTreeItem item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.CanMoveDown";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateMovableTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The answer passes through unchanged.
                var result = this.__item0.CanMoveDown(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", operationName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }

            catch (global::System.Exception x)
            {
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }

        /// <summary>
        /// Mirror of MoveUp. On success it writes the entry and exit Debug lines; on failure it
        /// writes the entry line, a Warning, then rethrows.
        /// </summary>
        public void MoveDown(global::Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateMovableTreeItem item)
        {
            var operationName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeController.MoveDown";
            var argsText = new global::System.Text.StringBuilder();
            argsText.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateMovableTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", operationName, argsText.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // Forwards the movable item unchanged.
                 this.__item0.MoveDown(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", operationName, stopwatch.ElapsedMilliseconds);
            }

            catch (global::System.Exception x)
            {
                // Same Warning template as every other method, so failures from all operations can
                // be found by the one message pattern.
                _logger.Warning("{MethodName} throws {@Exception}", operationName, x);
                throw;
            }
        }
    }
}
