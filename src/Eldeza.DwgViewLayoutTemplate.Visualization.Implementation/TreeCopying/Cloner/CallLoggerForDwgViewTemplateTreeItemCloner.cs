/*
 * Wraps another IDwgViewTemplateTreeItemCloner and passes each of its three cloning calls through
 * unchanged, with logging around each call. Each method first logs the call at debug level,
 * together with a fixed method name and the string form of both arguments. It then times the inner
 * call with a Stopwatch and logs the elapsed milliseconds when the call returns. If the inner call
 * throws, it logs a warning with the exception and rethrows it. The wrapper holds no state except
 * the inner cloner and the logger, which the constructor sets once.
 */
using System;
using System.Diagnostics;
using System.Text;

using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.Interceptors;

using Prisarix.Common.Logging;

// ReSharper disable once CheckNamespace
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over this wrapper's code.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForDwgViewTemplateTreeItemCloner : IDwgViewTemplateTreeItemCloner
	{
		/// <summary>
		/// Every call is passed to this cloner with the same arguments, and its result or exception
		/// reaches the caller unchanged.
		/// </summary>
		private readonly IDwgViewTemplateTreeItemCloner __item0;
		private readonly ILogger _logger;

		/// <summary>
		/// Both the wrapped cloner and the logger must be non-null, or the constructor throws
		/// before any field is set.
		/// </summary>
		internal CallLoggerForDwgViewTemplateTreeItemCloner(IDwgViewTemplateTreeItemCloner __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = __value;
		}

		public void CloneInstanceFilterTreeItem(InstanceFilterTreeItem destinationTreeItem, InstanceFilterTreeItem sourceTreeItem)
		{
			// The logged name is the full name of the DwgViewTemplateTreeItemCloner method, not of
			// this wrapper.
			const string methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner.DwgViewTemplateTreeItemCloner.CloneInstanceFilterTreeItem";
			// Builds one "Type name = value " segment per argument from each tree item's string
			// form, so the log shows destination first, then source.
			static string arguments(InstanceFilterTreeItem destinationTreeItem, InstanceFilterTreeItem sourceTreeItem)
			{
				var builder = new StringBuilder();
				builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem destinationTreeItem = {destinationTreeItem} ");
				builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem sourceTreeItem = {sourceTreeItem} ");
				return builder.ToString();
			}

			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments(destinationTreeItem, sourceTreeItem));
			// Timing starts after the entry log, so building the argument text is not counted in
			// the elapsed time.
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.CloneInstanceFilterTreeItem(destinationTreeItem, sourceTreeItem);
				// The stopwatch is stopped and the return is logged only when the inner call
				// completes normally.
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);

			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				// A bare throw rethrows the same exception with its original stack trace, so
				// logging never swallows a failure.
				throw;
			}
		}

		/// <summary>
		/// Same log, time and rethrow pattern as the instance filter method, applied to property
		/// filter cloning.
		/// </summary>
		public void ClonePropertyFilterTreeItem(PropertyFilterTreeItem destinationTreeItem, PropertyFilterTreeItem sourceTreeItem)
		{
			const string methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner.DwgViewTemplateTreeItemCloner.ClonePropertyFilterTreeItem";
			static string arguments(PropertyFilterTreeItem destinationTreeItem, PropertyFilterTreeItem sourceTreeItem)
			{
				var builder = new StringBuilder();
				builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.PropertyFilterTreeItem destinationTreeItem = {destinationTreeItem} ");
				builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.PropertyFilterTreeItem sourceTreeItem = {sourceTreeItem} ");
				return builder.ToString();
			}

			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments(destinationTreeItem, sourceTreeItem));
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.ClonePropertyFilterTreeItem(destinationTreeItem, sourceTreeItem);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);

			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		/// <summary>
		/// Same pattern again, for family filter items of any FamilyFilterTreeItemBase subtype.
		/// </summary>
		public void CloneFamilyFilterTreeItem(FamilyFilterTreeItemBase destinationTreeItem, FamilyFilterTreeItemBase sourceTreeItem)
		{
			const string methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner.DwgViewTemplateTreeItemCloner.CloneFamilyFilterTreeItem";
			static string arguments(FamilyFilterTreeItemBase destinationTreeItem, FamilyFilterTreeItemBase sourceTreeItem)
			{
				var builder = new StringBuilder();
				builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase destinationTreeItem = {destinationTreeItem} ");
				builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase sourceTreeItem = {sourceTreeItem} ");
				return builder.ToString();
			}

			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments(destinationTreeItem, sourceTreeItem));
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.CloneFamilyFilterTreeItem(destinationTreeItem, sourceTreeItem);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);

			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}
	}
}
