/*
 * Wraps an import view model behind its four interfaces and logs each call made through them with
 * the same call, return, timing and warning pattern. The constructor casts the single object to
 * every interface and relays its property-change notifications with this wrapper as sender. Event
 * delivery is forwarded through the generic subscriber reference, and the two read-only product
 * and sketch-row properties go through the view-model reference. Nothing is exposed for writing.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Prisarix.Common.Logging;

namespace Eldeza.CadConnectionPoints.Commands.ViewModels;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
public sealed class CallLoggerForConcurrentImportConnectionPointsViewModel
	: System.ComponentModel.INotifyPropertyChanged,
		IConcurrentImportConnectionPointsViewModel, Eldeza.EventBroker.IConcurrentEventSubscriber<
			Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData>,
			Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs,
			Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,
			Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>,
		Eldeza.EventBroker.IConcurrentEventSubscriber
{
	/// <summary>
	/// All four fields refer to the same object; the numbering follows a different interface order
	/// from the add wrapper.
	/// </summary>
	private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

	private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<
			Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData>,
			Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs,
			Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,
			Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>
		__item1;

	private readonly Eldeza.CadConnectionPoints.Commands.ViewModels.IConcurrentImportConnectionPointsViewModel __item2;

	private readonly System.ComponentModel.INotifyPropertyChanged __item3;
	private readonly Prisarix.Common.Logging.ILogger _logger;

	/// <summary>
	/// Null arguments are rejected before casting. A missing interface makes the matching cast
	/// throw, so construction fails unless the object implements all four.
	/// </summary>
	internal CallLoggerForConcurrentImportConnectionPointsViewModel(object __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber) __value;
		__item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<
			Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData>,
			Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs,
			Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,
			Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>) __value;
		__item2 = (Eldeza.CadConnectionPoints.Commands.ViewModels.IConcurrentImportConnectionPointsViewModel) __value;
		__item3 = (System.ComponentModel.INotifyPropertyChanged) __value;
		__item3.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
	}

	/// <summary>
	/// Forwards through __item1, the generic subscriber view. The Task is returned unawaited, so
	/// the logged time and the catch block cover only the synchronous part of the inner call.
	/// </summary>
	public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
	{
		const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentImportConnectionPointsViewModel.OnRaise";
		var parameters = new StringBuilder();
		parameters.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
		var __logStopwatch__ = Stopwatch.StartNew();

		try
		{
			var __result__ = __item1.OnRaise(pack);
			__logStopwatch__.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, __logStopwatch__.ElapsedMilliseconds);

			return __result__;
		}
		catch (Exception __ex__)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex__);
			// Rethrowing with a bare throw leaves the exception and its stack trace unchanged for
			// the caller.
			throw;
		}
	}

	/// <summary>
	/// Handlers added through the wrapper are kept here, separate from the wrapped object's own
	/// event.
	/// </summary>
	private event System.ComponentModel.PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

	/// <summary>
	/// Subscribing and unsubscribing are logged with the handler's type name and the time the
	/// delegate combine or remove took.
	/// </summary>
	event System.ComponentModel.PropertyChangedEventHandler? System.ComponentModel.INotifyPropertyChanged.PropertyChanged
	{
		add
		{
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentImportConnectionPointsViewModel.add_PropertyChanged";
			var parameters = new StringBuilder();
			parameters.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
			var __logStopwatch__ = Stopwatch.StartNew();

			try
			{
				System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
				__logStopwatch__.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __logStopwatch__.ElapsedMilliseconds);
			}
			catch (Exception __ex__)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex__);
				throw;
			}
		}
		remove
		{
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentImportConnectionPointsViewModel.remove_PropertyChanged";
			var parameters = new StringBuilder();
			parameters.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
			var __logStopwatch__ = Stopwatch.StartNew();

			try
			{
				System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
				__logStopwatch__.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __logStopwatch__.ElapsedMilliseconds);
			}
			catch (Exception __ex__)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex__);
				throw;
			}
		}
	}

	/// <summary>
	/// Re-raises every notification from the wrapped object with the same args and this wrapper as
	/// sender; with no subscribers the null-conditional call does nothing.
	/// </summary>
	private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(
		object? sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
	}


	/// <summary>
	/// Logs the returned collection by its ToString output.
	/// </summary>
	public Eldeza.ProductCategorization.Data.ProjectAndStandardProductCollection AllConnectionPointsProducts
	{
		get
		{
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentImportConnectionPointsViewModel.get_AllConnectionPointsProducts";
			var parameters = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
			var __logStopwatch__ = Stopwatch.StartNew();

			try
			{
				var __result__ = __item2.AllConnectionPointsProducts;
				__logStopwatch__.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, __logStopwatch__.ElapsedMilliseconds);

				return __result__;
			}
			catch (Exception __ex__)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex__);
				throw;
			}
		}
	}


	/// <summary>
	/// Returns the wrapped object's row list as it is. The list reference is logged, not its rows.
	/// </summary>
	public System.Collections.Generic.IReadOnlyList<SketchToPointRowViewModel> SketchToPointList
	{
		get
		{
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentImportConnectionPointsViewModel.get_SketchToPointList";
			var parameters = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
			var __logStopwatch__ = Stopwatch.StartNew();

			try
			{
				var __result__ = __item2.SketchToPointList;
				__logStopwatch__.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, __logStopwatch__.ElapsedMilliseconds);

				return __result__;
			}
			catch (Exception __ex__)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex__);
				throw;
			}
		}
	}
}
