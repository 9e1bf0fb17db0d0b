/*
 * Wraps another IConcurrentImportToProjectRepositoryHelper and forwards every call to it
 * unchanged, adding debug logging and timing around each one. Each method writes its arguments to
 * text, logs the call and starts a stopwatch. It then invokes the wrapped helper with the same
 * arguments and out parameters, and logs the return value, if there is one, with the elapsed
 * milliseconds. An exception from the wrapped helper is logged as a warning and rethrown, so
 * callers get the same results and exceptions as without the wrapper. The wrapper holds no state
 * besides the wrapped helper and the logger.
 */
using System;
using System.Text;
using Prisarix.Common.Logging;
using GuardIn = Eldeza.Guard;
using GuardOut = Prisarix.Common.Guard;
using ValueObjectsIn = Eldeza.CommonValueObjects;
using CollectionsOut = Prisarix.Collections;
using FunctionalProgrammingIn = Eldeza.Functional;
using FunctionalProgrammingOut = Prisarix.Common;
using CodeConvernsionsOut = Prisarix.Common.CodeConventions;
using ContainerIn = Eldeza.Container;
using ContainerOut = Eldeza.Core.Container;
using EventBrokerIn = Eldeza.EventBroker;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using CollectionsList = Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.Objects;
using Eldeza.Cloning.Data;
namespace Eldeza.ServerUtils.ImportToProject;

/// <summary>
/// Makes the debugger step through these members into the wrapped helper instead of stopping in the
/// logging code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentImportToProjectRepositoryHelper : IConcurrentImportToProjectRepositoryHelper
{
	/// <summary>
	/// The wrapped helper that does all the real work; it is set once in the constructor and the
	/// guard keeps it non-null.
	/// </summary>
	private readonly IConcurrentImportToProjectRepositoryHelper __item0;
	
	private readonly ILogger _logger;
	/// <summary>
	/// Both arguments are null-checked before either field is assigned, so a missing dependency
	/// throws at construction rather than on the first forwarded call.
	/// </summary>
	internal CallLoggerForConcurrentImportToProjectRepositoryHelper(
		IConcurrentImportToProjectRepositoryHelper __value,
		ILogger logger)
    {
		GuardOut.ThrowIf.Argument.IsNull(__value, nameof(__value));GuardOut.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
		__item0 = __value; 
    }
		
	
	/// <summary>
	/// Попытка получить <see cref="T"/> из репозитория
	/// </summary>
	/// <param name="repositoryPath">Путь к репозиторию</param>
	/// <param name="output">Полученное значение</param>
	/// <param name="selector">Метод, выбирающий <see cref="T"/></param>
	/// <typeparam name="T">Тип, который ошидается получить из репозитория</typeparam>
	/// <returns><see langword="true"/> - <see cref="T"/> получен из репозитория, иначе <see langword="false"/></returns>
	public bool TryGetObjectsFromRepository<T>(string repositoryPath, Func<IRepositoryReadConnection, CollectionsList::ConstantList<T>> selector, out CollectionsList::ConstantList<T> output)
    {
		// The logged name is that of the wrapped implementation class, not this wrapper. Both
		// TryGetObjectsFromRepository overloads log the same name, so only the argument text tells
		// them apart.
		const string __methodName = "Eldeza.ServerUtils.ImportToProject.ConcurrentImportToProjectRepositoryHelper.TryGetObjectsFromRepository";
		// Each argument is written as its declared type and name, followed by its interpolated
		// value. A null prints as empty text, and a delegate such as the selector prints its type
		// name rather than its body.
		var __arguments = new StringBuilder();
		__arguments.Append($"string repositoryPath = {repositoryPath} ");
		__arguments.Append($"System.Func<Eldeza.ModelsRepository.Connection.IRepositoryReadConnection, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<T>> selector = {selector} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		// Timing starts after the call has been logged, so the elapsed value covers only the
		// wrapped call.
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
        {
			// The out value is assigned directly by the wrapped helper, so the caller receives
			// exactly what it produced.
			var __result = __item0.TryGetObjectsFromRepository(repositoryPath, selector, out output);
			__stopWatch.Stop();
			// Elapsed time is logged only on success; on an exception the stopwatch is never
			// stopped or read.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
		return __result;
        }
		catch (Exception __ex)
        {
			// The exception is passed to the logger as a structured value. The bare throw that
			// follows rethrows the same exception object and keeps its original stack trace.
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
			throw;
        }
    }
    ///<inheritdoc cref="IConcurrentImportToProjectRepositoryHelper"/>
	public bool TryGetObjectsFromRepository<T>(ExternalReadAccessRepositoryDescriptor repositoryDescriptor, System.Func<IRepositoryReadConnection, CollectionsList::ConstantList<T>> selector, out CollectionsList::ConstantList<T> output)
    {
		// Follows the path-based overload step for step, with the descriptor's interpolated text
		// in place of the repository path.
		const string __methodName = "Eldeza.ServerUtils.ImportToProject.ConcurrentImportToProjectRepositoryHelper.TryGetObjectsFromRepository";
		var __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor repositoryDescriptor = {repositoryDescriptor} ");
		__arguments.Append($"System.Func<Eldeza.ModelsRepository.Connection.IRepositoryReadConnection, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<T>> selector = {selector} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
        {
			// Both the returned flag and the output list come unchanged from the wrapped helper.
			var __result = __item0.TryGetObjectsFromRepository(repositoryDescriptor, selector, out output);
			__stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
		return __result;
        }
		catch (Exception __ex)
        {
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
			throw;
        }
    }

    ///<inheritdoc cref="IConcurrentImportToProjectRepositoryHelper"/>
	public void ImportFrom(string repositoryPath, System.Func<ICloningRepositoryReadAccess, System.Collections.Generic.IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector, ICloningRepositoryAccess destinationRepositoryAccess, CloningParameters cloningParameters, ImportStrategy importStrategy)
    {
		// As with TryGetObjectsFromRepository, both ImportFrom overloads log this same name, and
		// all five arguments are written to the text.
		const string __methodName = "Eldeza.ServerUtils.ImportToProject.ConcurrentImportToProjectRepositoryHelper.ImportFrom";
		var __arguments = new StringBuilder();
		__arguments.Append($"string repositoryPath = {repositoryPath} ");
		__arguments.Append($"System.Func<Eldeza.ModelsRepository.Connection.ICloningRepositoryReadAccess, System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject>> sourceObjectsSelector = {sourceObjectsSelector} ");
		__arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryAccess = {destinationRepositoryAccess} ");
		__arguments.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
		__arguments.Append($"Eldeza.ServerUtils.ImportToProject.ImportStrategy importStrategy = {importStrategy} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
        {
			__item0.ImportFrom(repositoryPath, sourceObjectsSelector, destinationRepositoryAccess, cloningParameters, importStrategy);
			__stopWatch.Stop();
			// There is no return value, so the success line carries only the method name and the
			// elapsed time.
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
		catch (Exception __ex)
        {
			// A failed import is logged and rethrown; any changes the wrapped helper made to the
			// destination before throwing are not undone here.
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
			throw;
        }
    }

    
    ///<inheritdoc cref="IConcurrentImportToProjectRepositoryHelper"/>
	public void ImportFrom(ExternalReadAccessRepositoryDescriptor repositoryDescriptor, System.Func<ICloningRepositoryReadAccess, System.Collections.Generic.IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector, ICloningRepositoryAccess destinationRepositoryAccess, CloningParameters cloningParameters, ImportStrategy importStrategy)
    {
		// Differs from the path-based ImportFrom only in its first logged argument, which is the
		// descriptor instead of the path.
		const string __methodName = "Eldeza.ServerUtils.ImportToProject.ConcurrentImportToProjectRepositoryHelper.ImportFrom";
		var __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor repositoryDescriptor = {repositoryDescriptor} ");
		__arguments.Append($"System.Func<Eldeza.ModelsRepository.Connection.ICloningRepositoryReadAccess, System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject>> sourceObjectsSelector = {sourceObjectsSelector} ");
		__arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryAccess = {destinationRepositoryAccess} ");
		__arguments.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
		__arguments.Append($"Eldeza.ServerUtils.ImportToProject.ImportStrategy importStrategy = {importStrategy} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
        {
			__item0.ImportFrom(repositoryDescriptor, sourceObjectsSelector, destinationRepositoryAccess, cloningParameters, importStrategy);
			__stopWatch.Stop();
			// The success line has the same shape as in the other ImportFrom, so the two overloads
			// are told apart only by the earlier argument line.
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
		catch (Exception __ex)
        {
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
			throw;
        }
    }

    ///<inheritdoc cref="IConcurrentImportToProjectRepositoryHelper"/>
	public bool TryImportFrom(string repositoryPath, System.Func<ICloningRepositoryReadAccess, System.Collections.Generic.IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector, ICloningRepositoryAccess destinationRepositoryAccess, CloningParameters cloningParameters, ImportStrategy importStrategy, out CollectionsList::ConstantList<IReadOnlyRepositoryRootObject> importResult)
    {
		// Only the success flag is written to the log; importResult is filled by the wrapped
		// helper and is not itself logged.
		const string __methodName = "Eldeza.ServerUtils.ImportToProject.ConcurrentImportToProjectRepositoryHelper.TryImportFrom";
		var __arguments = new StringBuilder();
		__arguments.Append($"string repositoryPath = {repositoryPath} ");
		__arguments.Append($"System.Func<Eldeza.ModelsRepository.Connection.ICloningRepositoryReadAccess, System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject>> sourceObjectsSelector = {sourceObjectsSelector} ");
		__arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryAccess = {destinationRepositoryAccess} ");
		__arguments.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
		__arguments.Append($"Eldeza.ServerUtils.ImportToProject.ImportStrategy importStrategy = {importStrategy} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
        {
			// The out list is assigned by the wrapped call before the flag is logged, so a caller
			// sees it whichever flag is returned.
			var __result = __item0.TryImportFrom(repositoryPath, sourceObjectsSelector, destinationRepositoryAccess, cloningParameters, importStrategy, out importResult);
			__stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
		return __result;
        }
		catch (Exception __ex)
        {
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
			throw;
        }
    }
    
    ///<inheritdoc cref="IConcurrentImportToProjectRepositoryHelper"/>
	public bool TryCheckForImportConflicts<T>(ExternalReadAccessRepositoryDescriptor repositoryDescriptor, Func<ICloningRepositoryReadAccess, System.Collections.Generic.IEnumerable<T>> sourceObjectsSelector, IRepositoryReadAccess destinationRepositoryAccess, Func<Eldeza.ModelsRepository.Products.IReadOnlyProduct, bool> productsToName, out CollectionsList::ConstantList<ImportedObjectRelationsTreeNodeWithConflicts> roots, out CollectionsList::ConstantList<string> productNames)
		where T : IReadOnlyRepositoryRootObject
    {
		// Only three of the four inputs are written to the text: productsToName is forwarded but
		// not logged. Neither out list is logged beyond the returned flag.
		const string __methodName = "Eldeza.ServerUtils.ImportToProject.ConcurrentImportToProjectRepositoryHelper.TryCheckForImportConflicts";
		var __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ExternalReadAccessRepositoryDescriptor repositoryDescriptor = {repositoryDescriptor} ");
		// The selector's element type comes from typeof(T).FullName at run time instead of being
		// fixed text, because T changes from call to call.
		__arguments.Append($"System.Func<Eldeza.ModelsRepository.Connection.ICloningRepositoryReadAccess, System.Collections.Generic.IEnumerable<{typeof(T).FullName}>> sourceObjectsSelector = {sourceObjectsSelector} ");
		__arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess destinationRepositoryAccess = {destinationRepositoryAccess} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
        {
			// Both out lists, roots and productNames, come straight from the wrapped helper.
			var __result = __item0.TryCheckForImportConflicts(repositoryDescriptor, sourceObjectsSelector, destinationRepositoryAccess, productsToName, out roots, out productNames);
			__stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
		return __result;
        }
		catch (Exception __ex)
        {
			// The conflict check's exception reaches the caller unchanged after the warning is
			// written.
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
			throw;
        }
    }   
}
