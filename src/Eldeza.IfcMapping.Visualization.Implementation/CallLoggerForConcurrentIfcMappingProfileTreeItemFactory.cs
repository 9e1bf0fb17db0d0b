/*
 * Logging decorator for a tree-item factory. Every factory method logs its name and argument text
 * at Debug and forwards the same arguments to the wrapped factory. It then logs the result and
 * elapsed milliseconds at Debug, or logs a thrown exception at Warning and rethrows it. The
 * decorator holds no state beyond the wrapped factory and logger, adds no argument checks and
 * returns exactly what the wrapped factory returned, so callers see the same behaviour plus log
 * entries. Every method follows this one pattern; only names and argument lists differ.
 */
using System;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

#nullable enable
namespace Eldeza.IfcMapping.Visualization.Implementation
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these wrapper methods, so stepping into a
	/// factory call lands in the wrapped implementation.
	/// </summary>
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForConcurrentIfcMappingProfileTreeItemFactory : IConcurrentIfcMappingProfileTreeItemFactory
	{
		/// <summary>
		/// Factory that does the real work; each public method forwards to the same-named method
		/// here with unchanged arguments.
		/// </summary>
		private readonly IConcurrentIfcMappingProfileTreeItemFactory __item0;
		/// <summary>
		/// Shared by all methods: Debug for calls and returns, Warning for failures.
		/// </summary>
		private readonly ILogger _logger;
		
		/// <summary>
		/// Both dependencies are required; a null for either throws through the guard before any
		/// field is set.
		/// </summary>
		internal CallLoggerForConcurrentIfcMappingProfileTreeItemFactory(IConcurrentIfcMappingProfileTreeItemFactory __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = __value;
		}
		/// <summary>
		/// Root item for a profile; the only factory method here that takes no parent tree item.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileRootTreeItem CreateRootTreeItem(Eldeza.ModelsRepository.DataProvider.ProductId profileId, string profileName)
		{
			// The logged method name is a fixed string, not taken from reflection, so renaming the
			// method leaves this label unchanged.
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreateRootTreeItem";
			var arguments = new StringBuilder();
			// Argument text is built on every call whatever the log level, from each value's
			// ToString; a null string renders as empty, so profileName = null logs as string
			// profileName = followed by two spaces.
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId profileId = {profileId} ");
			arguments.Append($"string profileName = {profileName} ");
			// These lines run outside the try block, so an exception from an argument's ToString
			// escapes before the wrapped call and without a Warning entry.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			// ElapsedMilliseconds is a truncated whole number, so a call taking 0.8 ms is logged
			// as 0 ms.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// The stopwatch is stopped only on success; on failure it is left running and
				// dropped, since no time is logged then.
				var result = __item0.CreateRootTreeItem(profileId, profileName);
				stopwatch.Stop();
				// The returned item is handed to the logger as the ReturnValue property and then
				// returned unchanged.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				// The Warning entry carries no elapsed time; in message-template syntax the @
				// prefix requests that the exception be captured as a structured object.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw rethrows the original exception with its stack trace intact, so
				// callers see the same failure as without the wrapper.
				throw;
			}
		}
		/// <summary>
		/// Same pattern with parent and preset; a null preset is not rejected here and logs as an
		/// empty value before being passed on.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem CreateClassTranslationRuleTreeItem(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileVersionTreeItem parent, Eldeza.IfcMapping.IIfcMappingClassTranslationRule preset)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreateClassTranslationRuleTreeItem";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileVersionTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.IfcMapping.IIfcMappingClassTranslationRule? preset = {preset} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.CreateClassTranslationRuleTreeItem(parent, preset);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <summary>
		/// Instance rule items take a class rule item as parent; the wrapper adds no check on how
		/// parent and preset relate and passes both on as given.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem CreateInstanceTranslationRuleTreeItem(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem parent, Eldeza.IfcMapping.IIfcMappingInstanceTranslationRule preset)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreateInstanceTranslationRuleTreeItem";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.IfcMapping.IIfcMappingInstanceTranslationRule? preset = {preset} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.CreateInstanceTranslationRuleTreeItem(parent, preset);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <summary>
		/// Family rule items take three arguments, each logged in order as its own segment of the
		/// argument text before the wrapped call.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem CreateFamilyTranslationRuleTreeItem(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem parent, Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData, Eldeza.IfcMapping.IIfcMappingInstanceTranslationRule preset)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreateFamilyTranslationRuleTreeItem";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
			arguments.Append($"Eldeza.IfcMapping.IIfcMappingInstanceTranslationRule? preset = {preset} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.CreateFamilyTranslationRuleTreeItem(parent, facadeData, preset);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <summary>
		/// Property rule items receive separate export and import presets; both are logged and
		/// forwarded, and either may be null without the wrapper objecting.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem CreatePropertyTranslationRuleTreeItem(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem parent, Eldeza.ModelsRepository.BasicData.IPropertyData propertyData, Eldeza.IfcMapping.IIfcMappingPropertyExportTranslationRule exportPreset, Eldeza.IfcMapping.IIfcMappingPropertyImportTranslationRule importPreset)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreatePropertyTranslationRuleTreeItem";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.IPropertyData propertyData = {propertyData} ");
			// Export preset is logged before import preset, matching the parameter order.
			arguments.Append($"Eldeza.IfcMapping.IIfcMappingPropertyExportTranslationRule? exportPreset = {exportPreset} ");
			arguments.Append($"Eldeza.IfcMapping.IIfcMappingPropertyImportTranslationRule? importPreset = {importPreset} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.CreatePropertyTranslationRuleTreeItem(parent, propertyData, exportPreset, importPreset);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <summary>
		/// First of two overloads; this one takes a class rule item as parent and is chosen at
		/// compile time by the parent's static type.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem CreateInstanceFilterTreeItem(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem parent, Eldeza.IfcMapping.IIfcMappingInstanceFilter preset)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreateInstanceFilterTreeItem";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.IfcMapping.IIfcMappingInstanceFilter? preset = {preset} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.CreateInstanceFilterTreeItem(parent, preset);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <summary>
		/// Second overload, for a property filter item as parent; it logs the same method name, so
		/// only the parent's type text in the arguments tells the two apart.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem CreateInstanceFilterTreeItem(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem parent, Eldeza.IfcMapping.IIfcMappingInstanceFilter preset)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreateInstanceFilterTreeItem";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.IfcMapping.IIfcMappingInstanceFilter? preset = {preset} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// Overload resolution picks the wrapped factory's property-filter-parent version
				// here because parent is statically that type.
				var result = __item0.CreateInstanceFilterTreeItem(parent, preset);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <summary>
		/// Family filter items hang under an instance filter item; the preset is a repository
		/// family filter and is logged through its ToString.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyFilterTreeItem CreateFamilyFilterTreeItem(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem parent, Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData, Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering.IFamilyFilter preset)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreateFamilyFilterTreeItem";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering.IFamilyFilter? preset = {preset} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.CreateFamilyFilterTreeItem(parent, facadeData, preset);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <summary>
		/// Property filter items take a family filter item as parent, with the same log, time and
		/// rethrow sequence as the other factory methods.
		/// </summary>
		public Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem CreatePropertyFilterItem(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyFilterTreeItem parent, Eldeza.ModelsRepository.BasicData.IPropertyData propertyData, Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering.IPropertyFilter preset)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileTreeItemFactory.CreatePropertyFilterItem";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyFilterTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.IPropertyData propertyData = {propertyData} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering.IPropertyFilter? preset = {preset} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.CreatePropertyFilterItem(parent, propertyData, preset);
				stopwatch.Stop();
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
}
