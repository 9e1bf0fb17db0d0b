/*
 * Wraps one view-model object behind the same interfaces and logs the calls it forwards. The
 * constructor casts the given object to each interface it needs and keeps one typed reference per
 * interface, then hooks the object's PropertyChanged so notifications can be re-raised from here.
 * Every forwarded member follows one pattern: log the call and its arguments at debug level, time
 * the inner call with a stopwatch, log the result and elapsed milliseconds, and on an exception
 * log a warning and rethrow it.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Prisarix.Common.Logging;

namespace Eldeza.CadConnectionPoints.Commands.ViewModels;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
public sealed class CallLoggerForConcurrentAddConnectionPointViewModel : System.ComponentModel.INotifyPropertyChanged,
	IConcurrentAddConnectionPointViewModel,
	Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData>,
		Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs,
		Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,
		Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>,
	Eldeza.EventBroker.IConcurrentEventSubscriber
{
	/// <summary>
	/// Typed views of one wrapped object, so each forwarded member calls through the interface that
	/// declares it without casting again.
	/// </summary>
	private readonly Eldeza.CadConnectionPoints.Commands.ViewModels.IConcurrentAddConnectionPointViewModel __item0;
	private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item1;

	private readonly
		Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData>,
			Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs,
			Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,
			Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>
		__item2;

	private readonly System.ComponentModel.INotifyPropertyChanged __item3;

	/// <summary>
	/// Receives debug entries for calls and returns, and warning entries for exceptions.
	/// </summary>
	private readonly Prisarix.Common.Logging.ILogger _logger;

	/// <summary>
	/// Both arguments are checked for null before any cast. Each cast throws InvalidCastException
	/// if the object lacks that interface, so a wrapper can only be built around an object that
	/// implements all four. The PropertyChanged subscription is never removed in this class.
	/// </summary>
	internal CallLoggerForConcurrentAddConnectionPointViewModel(object __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = (Eldeza.CadConnectionPoints.Commands.ViewModels.IConcurrentAddConnectionPointViewModel) __value;
		__item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber) __value;
		__item2 =
			(Eldeza.EventBroker.IConcurrentEventSubscriber<
				Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData>,
				Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs,
				Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy,
				Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>) __value;
		__item3 = (System.ComponentModel.INotifyPropertyChanged) __value;
		__item3.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
	}

	/// <summary>
	/// The inner Task is logged and returned without being awaited. The elapsed time therefore
	/// covers only the time until the wrapped subscriber hands back the Task, and only exceptions
	/// thrown before that point reach the catch block. A fault stored inside the Task is not logged
	/// here.
	/// </summary>
	public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
	{
		const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentAddConnectionPointViewModel.OnRaise";
		var parameters = new StringBuilder();
		parameters.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
		var __logStopwatch__ = Stopwatch.StartNew();

		try
		{
			var __result__ = __item2.OnRaise(pack);
			__logStopwatch__.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, __logStopwatch__.ElapsedMilliseconds);

			return __result__;
		}
		catch (Exception __ex__)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex__);
			// A bare throw keeps the original stack trace, so callers see the same failure they
			// would get without the wrapper.
			throw;
		}
	}

	/// <summary>
	/// Holds the handlers subscribed through the wrapper; the relay handler below feeds the wrapped
	/// object's notifications into it.
	/// </summary>
	private event System.ComponentModel.PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

	/// <summary>
	/// The explicit add and remove store handlers on the wrapper's own event, not on the wrapped
	/// object. Interpolating a delegate writes its type name into the log, not its target.
	/// </summary>
	event System.ComponentModel.PropertyChangedEventHandler? System.ComponentModel.INotifyPropertyChanged.PropertyChanged
	{
		add
		{
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentAddConnectionPointViewModel.add_PropertyChanged";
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
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentAddConnectionPointViewModel.remove_PropertyChanged";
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
	/// Keeps the event args but swaps the sender for this wrapper, so listeners bound to the
	/// wrapper see it as the source. This relay path logs nothing.
	/// </summary>
	private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(
		object? sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
	}


	/// <summary>
	/// A getter has no arguments, so the logged Arguments value is an empty string.
	/// </summary>
	public Eldeza.ProductCategorization.Data.ProjectAndStandardProductCollection AllConnectionPointsProducts
	{
		get
		{
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentAddConnectionPointViewModel.get_AllConnectionPointsProducts";
			var parameters = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
			var __logStopwatch__ = Stopwatch.StartNew();

			try
			{
				var __result__ = __item0.AllConnectionPointsProducts;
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
	/// Both accessors go to the wrapped object; the setter logs the incoming value, which may be
	/// null.
	/// </summary>
	public Eldeza.ProductCategorization.Data.CategorizedProduct? SelectedConnectionPointProduct
	{
		get
		{
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentAddConnectionPointViewModel.get_SelectedConnectionPointProduct";
			var parameters = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
			var __logStopwatch__ = Stopwatch.StartNew();

			try
			{
				var __result__ = __item0.SelectedConnectionPointProduct;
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
		set
		{
			const string methodName = "Eldeza.CadConnectionPoints.Commands.ViewModels.ConcurrentAddConnectionPointViewModel.set_SelectedConnectionPointProduct";
			var parameters = new StringBuilder();
			parameters.Append($"Eldeza.ProductCategorization.Data.CategorizedProduct? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
			var __logStopwatch__ = Stopwatch.StartNew();

			try
			{
				__item0.SelectedConnectionPointProduct = value;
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
}
