/*
 * Logging proxy for the product structure tree selector. It logs each CreateTree call with its
 * arguments at debug level, times the wrapped call, and logs the result with the elapsed
 * milliseconds.
 */
using System.Text;
using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Product.Gui.ViewModels;
using Prisarix.Common.Logging;

namespace Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductStructureTreeSelector : IConcurrentProductStructureTreeSelector
{
	private readonly IConcurrentProductStructureTreeSelector _value;
	private readonly ILogger _logger;

	/// <exception cref="ArgumentException"/>
	internal CallLoggerForConcurrentProductStructureTreeSelector(IConcurrentProductStructureTreeSelector value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_value = value;
		_logger = logger;
	}

	public ProductStructureItem CreateTree(ILifetime lifetime, IDataCacheEntry<IProductData> product)
	{
		// Names the wrapped implementation's method, so log entries read as if they came from it.
		const string MethodName = "Eldeza.PropertyPage.FormulaEditing.ProductStructureTree.ConcurrentProductStructureTreeSelector.CreateTree";
		var argumentsList = new StringBuilder();
		argumentsList.Append($"Eldeza.Container.ILifetime lifetime = {lifetime} ");
		argumentsList.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductData> product = {product} ");
		_logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsList.ToString());

		// The stopwatch covers only the wrapped call, not the argument formatting above.
		var elapsedTime = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var res = _value.CreateTree(lifetime, product);
			elapsedTime.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, res, elapsedTime.ElapsedMilliseconds);
			return res;
		}
		catch (Exception ex)
		{
			// Failures are logged as warnings and rethrown unchanged, so the caller sees the
			// original exception and stack trace; no elapsed time is logged on this path.
			_logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
			throw;
		}
	}
}
