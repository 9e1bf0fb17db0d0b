/*
 * Wraps three services (a property filter translator, a profile tree builder and a profile tree
 * controller) in call-logging decorators. Each decorator implements the same interface as the
 * object it wraps and forwards each shown method to that inner instance, which is supplied at
 * construction. Every forwarding method turns its arguments into one string and writes a debug
 * entry line. It then times the inner call with a Stopwatch and writes a debug exit line with the
 * result, if there is one, and the whole elapsed milliseconds. If the inner call throws, a warning
 * with the method name and exception is written and the same exception is rethrown. The wrappers
 * hold no state besides two readonly references and impose no order between calls.
 */
using System;
using Prisarix.Common.Logging;
using Eldeza.Core.Container;
using Eldeza.IfcMapping.Visualization.Implementation;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.IfcMapping;
using System.Text;
using System.Diagnostics;
namespace Eldeza.IfcMapping.Visualization.Implementation
{
	/// <summary>
	/// Implements the translator interface for IfcMappingPropertyFilter by delegating to another
	/// implementation of that same interface, so it can stand in for the inner translator without
	/// callers changing. DebuggerStepThroughAttribute makes the debugger step over this method
	/// body, so stepping into Translate passes through to the inner translator's code.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal sealed class CallLoggerForIfcMappingProfilePropertyFilterTranslator :  Eldeza.ExpressionEditor.Visualization.IPropertyFilterTranslator<Eldeza.IfcMapping.IfcMappingPropertyFilter>
	{
		/// <summary>
		/// The translator that does the real work. It is readonly and assigned only in the
		/// constructor, so each call through this instance reaches the same object.
		/// </summary>
		private readonly  Eldeza.ExpressionEditor.Visualization.IPropertyFilterTranslator<Eldeza.IfcMapping.IfcMappingPropertyFilter> __item0;
		/// <summary>
		/// Receives the entry, exit and failure lines written by Translate, the only method of this
		/// class.
		/// </summary>
		private readonly Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// Takes the inner implementation and the logger. It is internal, so only code in this
		/// assembly can construct the wrapper.
		/// </summary>
		internal CallLoggerForIfcMappingProfilePropertyFilterTranslator
		(
			 Eldeza.ExpressionEditor.Visualization.IPropertyFilterTranslator<Eldeza.IfcMapping.IfcMappingPropertyFilter> __value, Prisarix.Common.Logging.ILogger logger
		)
		{
			// Both arguments pass through the null guards before either field is assigned.
			// Translate later uses __item0 and _logger without checking them again.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger,"logger");
			_logger = logger;
			this.__item0=__value;
		}
		public  Eldeza.ExpressionEditor.Visualization.ITranslatedPropertyFilter<Eldeza.IfcMapping.IfcMappingPropertyFilter> Translate(Eldeza.IfcMapping.IfcMappingPropertyFilter initialExpression)
		{
			// A fixed literal that names the inner class and method rather than this proxy, so log
			// lines read as if the inner translator wrote them. Renaming that class or method does
			// not change this text.
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfilePropertyFilterTranslator.Translate";
			StringBuilder __sb = new StringBuilder();
			// String interpolation calls ToString on the argument, and a null argument becomes an
			// empty string, leaving text that ends in "initialExpression =  ". This formatting
			// runs before the Debug call, so its cost is paid on every call, whatever the logger
			// then does with the line.
			__sb.Append($"Eldeza.IfcMapping.IfcMappingPropertyFilter initialExpression = {initialExpression} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			// The stopwatch starts after the entry line has been written, so the measured time
			// leaves out argument formatting and entry logging.
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// This is the only line that does real work, and its result is passed back
				// unchanged.
				var __result = this.__item0.Translate (initialExpression);
				// The stopwatch is stopped before the exit line, so writing the log is not
				// counted. ElapsedMilliseconds holds whole milliseconds, truncated: a call of 0.7
				// ms is logged as 0 and one of 12.9 ms as 12.
				__stopwatch.Stop();
				// The result object goes in as a template value, so how it is rendered depends on
				// the logger. This line is written only when the inner call returns normally.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				// Catches anything thrown inside the try block, including a failure of the exit
				// Debug call. The stopwatch is not read on this path, so failures are logged
				// without a duration.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				// A bare throw rethrows the caught exception with its original stack trace, so
				// callers see the same failure the inner translator raised.
				throw;
			}
		}
	}
	/// <summary>
	/// Applies the same decorator pattern to the profile tree builder. Its single forwarding
	/// method, BuildTree, gets the same entry, timing, exit and failure logging as the translator
	/// wrapper above.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal sealed class CallLoggerForIfcMappingProfileTreeBuilder :  Eldeza.IfcMapping.Visualization.Implementation.IIfcMappingProfileTreeBuilder
	{
		/// <summary>
		/// The inner builder that produces the tree. It is readonly and set only by the
		/// constructor.
		/// </summary>
		private readonly  Eldeza.IfcMapping.Visualization.Implementation.IIfcMappingProfileTreeBuilder __item0;
		private readonly Prisarix.Common.Logging.ILogger _logger;
		internal CallLoggerForIfcMappingProfileTreeBuilder
		(
			 Eldeza.IfcMapping.Visualization.Implementation.IIfcMappingProfileTreeBuilder __value, Prisarix.Common.Logging.ILogger logger
		)
		{
			// Both references are checked before assignment, and BuildTree uses them without
			// further null checks.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger,"logger");
			_logger = logger;
			this.__item0=__value;
		}
		public  Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileRootTreeItem BuildTree(Eldeza.IfcMapping.IfcMappingData mappingData)
		{
			// Names IfcMappingProfileTreeBuilder.BuildTree, the inner type's method, so log
			// searches on that name also find calls made through this wrapper.
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeBuilder.BuildTree";
			StringBuilder __sb = new StringBuilder();
			// The argument text comes from IfcMappingData's ToString. If that type does not
			// override ToString, the log shows only its full type name.
			__sb.Append($"Eldeza.IfcMapping.IfcMappingData mappingData = {mappingData} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// Passes mappingData through unchanged and returns the root tree item from the
				// inner builder as it is.
				var __result = this.__item0.BuildTree (mappingData);
				__stopwatch.Stop();
				// Logs the root item as the return value before returning it. The elapsed time
				// covers only the BuildTree call.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				// An exception from BuildTree is logged at warning level and rethrown, so no tree
				// is returned on failure.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
	}
	/// <summary>
	/// A decorator for the profile tree controller. Most of its methods come in query/action pairs
	/// covering class translation rules, instance filters, family filters, family translation rules
	/// and moves up or down. CanReplaceInstanceFilterIn has no matching action here. Each method is
	/// forwarded on its own: this wrapper never calls a Can... method before its action and never
	/// checks that method's answer.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal sealed class CallLoggerForIfcMappingProfileTreeController :  Eldeza.IfcMapping.Visualization.Implementation.IIfcMappingProfileTreeController
	{
		/// <summary>
		/// The inner controller that answers each query and makes each change. The wrapper keeps it
		/// for its whole lifetime and never replaces it.
		/// </summary>
		private readonly  Eldeza.IfcMapping.Visualization.Implementation.IIfcMappingProfileTreeController __item0;
		private readonly Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// Accepts any IIfcMappingProfileTreeController, including another instance of this class.
		/// Stacking two wrappers would log each call twice under the same method name.
		/// </summary>
		internal CallLoggerForIfcMappingProfileTreeController
		(
			 Eldeza.IfcMapping.Visualization.Implementation.IIfcMappingProfileTreeController __value, Prisarix.Common.Logging.ILogger logger
		)
		{
			// The null guards run before assignment, as in the other two constructors.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger,"logger");
			_logger = logger;
			this.__item0=__value;
		}
		/// <summary>
		/// The inner controller's answer is logged as the return value and then returned. The
		/// wrapper adds no conditions of its own.
		/// </summary>
		public bool CanAddClassTranslationRuleTo(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanAddClassTranslationRuleTo";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// The item is forwarded as it is; any decision about whether it accepts a class
				// translation rule is made inside the inner controller.
				var __result = this.__item0.CanAddClassTranslationRuleTo (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// A void action: its exit template has no ReturnValue placeholder, so the exit line
		/// carries only the method name and elapsed time.
		/// </summary>
		public void AddClassTranslationRuleTo(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.AddClassTranslationRuleTo";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// Any change to the tree happens inside this inner call. After it, only stopping
				// the timer and writing the exit line remain.
				this.__item0.AddClassTranslationRuleTo (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				// If the inner call fails, this warning is the last line logged for the call.
				// Whatever state the inner controller left behind is not restored here.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The removal query is forwarded independently of the matching RemoveClassTranslationRule
		/// call below.
		/// </summary>
		public bool CanRemoveClassTranslationRule(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanRemoveClassTranslationRule";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanRemoveClassTranslationRule (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The item is passed straight to the inner removal. Calling CanRemoveClassTranslationRule
		/// first is up to the caller, because this wrapper does not do it.
		/// </summary>
		public void RemoveClassTranslationRule(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.RemoveClassTranslationRule";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				this.__item0.RemoveClassTranslationRule (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Only the single item argument is formatted for the entry line.
		/// </summary>
		public bool CanAddInstanceFilterTo(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanAddInstanceFilterTo";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanAddInstanceFilterTo (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// A query with no matching action in this class. It is forwarded and logged like the other
		/// Can... methods.
		/// </summary>
		public bool CanReplaceInstanceFilterIn(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanReplaceInstanceFilterIn";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanReplaceInstanceFilterIn (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The same forwarding shape as the other void actions: an entry line, a timed inner call,
		/// then an exit line without a value.
		/// </summary>
		public void AddInstanceFilterTo(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.AddInstanceFilterTo";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				this.__item0.AddInstanceFilterTo (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The query takes only the item, while the matching AddFamilyFilterTo also takes family
		/// data, so the answer cannot depend on which family is chosen later.
		/// </summary>
		public bool CanAddFamilyFilterTo(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanAddFamilyFilterTo";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanAddFamilyFilterTo (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// One of two actions here that take a second argument.
		/// </summary>
		public void AddFamilyFilterTo(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item, Eldeza.ModelsRepository.BasicData.IFamilyFacadeData familyFacadeData)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.AddFamilyFilterTo";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			// Each parameter adds its own segment ending in a space, so the entry line carries
			// both, for example "...item = A ...familyFacadeData = B ".
			__sb.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData familyFacadeData = {familyFacadeData} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// Both arguments are passed on in their declared order, without changes.
				this.__item0.AddFamilyFilterTo (item, familyFacadeData);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The answer for instance-filter removal is logged and returned unchanged.
		/// </summary>
		public bool CanRemoveInstanceFilter(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanRemoveInstanceFilter";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanRemoveInstanceFilter (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Removal happens in the inner controller; a failure there produces the warning and
		/// rethrow below.
		/// </summary>
		public void RemoveInstanceFilter(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.RemoveInstanceFilter";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				this.__item0.RemoveInstanceFilter (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The family-filter removal query is forwarded on its own, like the other queries.
		/// </summary>
		public bool CanRemoveFamilyFilter(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanRemoveFamilyFilter";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanRemoveFamilyFilter (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Forwards the removal of a family filter and logs only elapsed time on success.
		/// </summary>
		public void RemoveFamilyFilter(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.RemoveFamilyFilter";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				this.__item0.RemoveFamilyFilter (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Like CanAddFamilyFilterTo, this query sees only the item and not the family data that
		/// the action later receives.
		/// </summary>
		public bool CanAddFamilyTranslationRuleTo(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanAddFamilyTranslationRuleTo";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanAddFamilyTranslationRuleTo (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The second two-argument action, which logs and forwards item and familyFacadeData
		/// together.
		/// </summary>
		public void AddFamilyTranslationRuleTo(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item, Eldeza.ModelsRepository.BasicData.IFamilyFacadeData familyFacadeData)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.AddFamilyTranslationRuleTo";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			// A null familyFacadeData is shown as an empty value here. Only the inner controller
			// decides whether a null is acceptable.
			__sb.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData familyFacadeData = {familyFacadeData} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// Both arguments reach the inner controller unchanged and in order.
				this.__item0.AddFamilyTranslationRuleTo (item, familyFacadeData);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Returns the inner controller's answer about removing a family translation rule.
		/// </summary>
		public bool CanRemoveFamilyTranslationRule(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanRemoveFamilyTranslationRule";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanRemoveFamilyTranslationRule (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// This is forwarded whether or not CanRemoveFamilyTranslationRule was asked first.
		/// </summary>
		public void RemoveFamilyTranslationRule(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.RemoveFamilyTranslationRule";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				this.__item0.RemoveFamilyTranslationRule (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The move methods take IIfcMappingProfileMovableTreeItem rather than the general tree
		/// item, so only that narrower item type can be passed to CanMoveUp, MoveUp, CanMoveDown
		/// and MoveDown.
		/// </summary>
		public bool CanMoveUp(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileMovableTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanMoveUp";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileMovableTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// Whether the item can move up is decided entirely by the inner controller.
				var __result = this.__item0.CanMoveUp (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Any reordering among sibling items happens inside the inner call; this wrapper only
		/// times and logs it.
		/// </summary>
		public void MoveUp(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileMovableTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.MoveUp";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileMovableTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				this.__item0.MoveUp (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The mirror of CanMoveUp, forwarded and logged the same way.
		/// </summary>
		public bool CanMoveDown(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileMovableTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.CanMoveDown";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileMovableTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.CanMoveDown (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,  __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch(Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The last forwarding method, with the same entry, timing, exit and failure handling as
		/// MoveUp.
		/// </summary>
		public void MoveDown(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileMovableTreeItem item)
		{
			string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileTreeController.MoveDown";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileMovableTreeItem item = {item} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// The move is carried out only by the inner controller.
				this.__item0.MoveDown (item);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,  __stopwatch.ElapsedMilliseconds);
			}
			catch(Exception ex)
			{
				// A failed move is logged at warning level and rethrown, so the caller still
				// receives the original exception.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
	}
}
