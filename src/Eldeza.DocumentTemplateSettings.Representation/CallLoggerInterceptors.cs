/*
 * Wraps two services in logging proxies that forward each call to a wrapped instance. Each call is
 * logged at Debug with its arguments, then with the returned value and the elapsed milliseconds.
 * An exception is logged at Warning and then rethrown unchanged. The provider proxy holds one
 * inner instance. The view-model proxy casts a single object to three interfaces and keeps each
 * cast, so that object must implement all three. It also relays the inner object's PropertyChanged
 * events to its own subscribers, with itself as the sender.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.Settings.Representation;
using Eldeza.Windows.Input;
using Prisarix.Common.Logging;

namespace Eldeza.DocumentTemplateSettings.Representation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDwgTemplateProvider : IConcurrentDwgTemplateProvider {
	/// <summary>
	/// The wrapped provider that receives every call; the logging around it never alters the
	/// argument or the result.
	/// </summary>
	private readonly IConcurrentDwgTemplateProvider __item0;
	private readonly ILogger _logger;

	/// <summary>
	/// Both arguments are null-checked before any field is assigned, so a proxy is never left
	/// half-initialized.
	/// </summary>
	internal CallLoggerForConcurrentDwgTemplateProvider(IConcurrentDwgTemplateProvider __value, ILogger logger) {
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		__item0 = __value;
	}

	public string GetDocumentTemplatePath(bool showProjection) {
		// A fixed string naming the wrapped class's method, so the log text does not follow
		// renames of this proxy or of that method.
		var methodName = "Eldeza.DocumentTemplateSettings.Representation.ConcurrentDwgTemplateProvider.GetDocumentTemplatePath";
		var arguments = new StringBuilder();
		arguments.Append($"bool showProjection = {showProjection} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

		// Started after the "is called" entry and stopped before the return entry, so ElapsedTime
		// covers only the inner call and not the logging.
		var stopwatch = Stopwatch.StartNew();
		try {
			var result = __item0.GetDocumentTemplatePath(showProjection);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception) {
			// On failure the stopwatch is not stopped and no elapsed time is logged; the bare
			// throw rethrows the same exception with its original stack trace.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}
}

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForDocumentTemplateSettingsViewModel : IDocumentTemplateSettingsViewModel, ISettingsTreeBranchViewModel, INotifyPropertyChanged {
	private readonly IDocumentTemplateSettingsViewModel __item0;
	/// <summary>
	/// All three fields refer to the same object, seen through different interfaces; each member
	/// forwards through the interface that declares it.
	/// </summary>
	private readonly INotifyPropertyChanged __item1;
	private readonly ISettingsTreeBranchViewModel __item2;
	private readonly ILogger _logger;

	/// <summary>
	/// Holds the proxy's own subscribers, separate from the inner object's event; it is raised only
	/// by the relay handler.
	/// </summary>
	private event PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

	/// <summary>
	/// Takes object so one instance can be cast to each interface; if any cast fails, the
	/// constructor throws InvalidCastException after the null checks pass.
	/// </summary>
	internal CallLoggerForDocumentTemplateSettingsViewModel(object __value, ILogger logger) {
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		__item0 = (IDocumentTemplateSettingsViewModel)__value;
		__item1 = (System.ComponentModel.INotifyPropertyChanged)__value;
		__item2 = (ISettingsTreeBranchViewModel)__value;
		// The subscription makes the inner object hold a reference to this proxy through the
		// handler, so inner events reach the proxy's subscribers for as long as the inner object
		// raises them.
		__item1.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
	}

	/// <summary>
	/// Explicit implementation: add and remove touch only the proxy's backing event and never the
	/// inner object's event, which the constructor has already hooked.
	/// </summary>
	event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged {
		add {
			var methodName = "Eldeza.DocumentTemplateSettings.Representation.DocumentTemplateSettingsViewModel.add_PropertyChanged";
			var arguments = new StringBuilder();
			// Interpolating a delegate uses its default ToString, so the log shows the handler's
			// type name rather than its target method.
			arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

			var stopwatch = Stopwatch.StartNew();
			try {
				System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		remove {
			var methodName = "Eldeza.DocumentTemplateSettings.Representation.DocumentTemplateSettingsViewModel.remove_PropertyChanged";
			var arguments = new StringBuilder();
			arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

			var stopwatch = Stopwatch.StartNew();
			try {
				System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, PropertyChangedEventArgs e) {
		// Re-raises with this proxy as the sender, so bound listeners see the proxy instead of the
		// wrapped view model; e is passed through, so the property name is unchanged.
		System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
	}

	/// <summary>
	/// Forwarded through the settings-branch interface; the logged argument string is empty because
	/// Save has no parameters.
	/// </summary>
	public void Save() {
		var methodName = "Eldeza.DocumentTemplateSettings.Representation.DocumentTemplateSettingsViewModel.Save";
		var arguments = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

		var stopwatch = Stopwatch.StartNew();
		try {
			__item2.Save();
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception) {
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Forwards to the wrapped view model and logs the returned path, which can be an empty string
	/// when no template was resolved.
	/// </summary>
	public string Document3DTemplatePath {
		get {
			var methodName = "Eldeza.DocumentTemplateSettings.Representation.DocumentTemplateSettingsViewModel.get_Document3DTemplatePath";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

			var stopwatch = Stopwatch.StartNew();
			try {
				var result = __item0.Document3DTemplatePath;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	public string Document2DTemplatePath {
		get {
			var methodName = "Eldeza.DocumentTemplateSettings.Representation.DocumentTemplateSettingsViewModel.get_Document2DTemplatePath";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

			var stopwatch = Stopwatch.StartNew();
			try {
				var result = __item0.Document2DTemplatePath;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Returns the inner command object itself, so the proxy does not log the command's executions;
	/// the log shows only the command's ToString.
	/// </summary>
	public RelayCommand SelectDocument3DTemplate {
		get {
			var methodName = "Eldeza.DocumentTemplateSettings.Representation.DocumentTemplateSettingsViewModel.get_SelectDocument3DTemplate";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

			var stopwatch = Stopwatch.StartNew();
			try {
				var result = __item0.SelectDocument3DTemplate;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	public RelayCommand SelectDocument2DTemplate {
		get {
			var methodName = "Eldeza.DocumentTemplateSettings.Representation.DocumentTemplateSettingsViewModel.get_SelectDocument2DTemplate";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

			var stopwatch = Stopwatch.StartNew();
			try {
				var result = __item0.SelectDocument2DTemplate;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
