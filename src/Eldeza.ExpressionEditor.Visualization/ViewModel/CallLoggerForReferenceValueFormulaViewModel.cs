/*
 * Wraps one view-model object in a logging proxy that exposes the same three interfaces and
 * forwards every member to it. The constructor casts the single wrapped object to each interface
 * and subscribes to its events. Those handlers re-raise each event from the proxy's own private
 * events, so subscribers get the proxy as the sender. Every forwarded member follows one pattern:
 * log the call and its arguments at Debug, time the inner call with a Stopwatch, then log the
 * result and elapsed milliseconds, or log a Warning and rethrow if the inner call throws. Besides
 * the logger and the three references, the proxy keeps only its own subscriber lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Diagnostics;
using Eldeza.Core.Container;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.Functional;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Windows.Input;
#pragma warning disable
#nullable disable
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step through these forwarding bodies instead of
	/// stopping in them.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForReferenceValueFormulaViewModel : IReferenceValueFormulaViewModel, IDataErrorInfo, INotifyPropertyChanged
	{
		/// <summary>
		/// The three fields below hold the same wrapped object, each typed as one interface it must
		/// implement; Error and the indexer go through this one.
		/// </summary>
		private readonly IDataErrorInfo _item0;
		/// <summary>
		/// Used only to hook the wrapped object's PropertyChanged in the constructor.
		/// </summary>
		private readonly INotifyPropertyChanged _item1;
		/// <summary>
		/// Target for the formula methods, their events and every property other than the
		/// IDataErrorInfo ones.
		/// </summary>
		private readonly IReferenceValueFormulaViewModel _item2;
		/// <summary>
		/// Holds the handlers attached to the proxy itself, not to the wrapped object;
		/// EventHandler_PropertyChanged invokes them.
		/// </summary>
		private event PropertyChangedEventHandler _PropertyChanged;
		private readonly ILogger _logger;

		/// <summary>
		/// Explicit implementation, so this event is reachable only through an
		/// INotifyPropertyChanged reference; add and remove change only the proxy's own list.
		/// </summary>
		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			add
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.add_PropertyChanged";
			var arguments = new StringBuilder();
			// A delegate interpolates through its ToString, which gives its type name, so the log
			// shows the kind of handler added, not which method it targets.
			arguments.Append($@"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			// Timing starts after the call is logged, so the elapsed time covers only the
			// subscription itself.
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// Adding null leaves the list unchanged; adding the same handler twice makes it run
			// twice per event.
			_PropertyChanged += value;
			stopwatch.Stop();
			// ElapsedMilliseconds is a whole-number count, so an operation taking 0.4 ms logs 0.
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			// On this path the stopwatch is left running and no return line is logged; the bare
			// throw keeps the original stack trace for the caller.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
			}
			remove
			{
			// Removing a handler that was never added changes nothing; if it was added twice, one
			// removal leaves one copy.
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.remove_PropertyChanged";
			var arguments = new StringBuilder();
			arguments.Append($@"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			_PropertyChanged -= value;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		/// <summary>
		/// Re-raises the wrapped object's notification with the same event arguments but the proxy
		/// as sender, so handlers receive the object they subscribed to.
		/// </summary>
		private void EventHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// With no subscribers the null-conditional call does nothing.
			_PropertyChanged?.Invoke(this, e);
			return;
		}

		/// <summary>
		/// Subscriber list for PropertyAdded on the proxy, filled by the accessors below and raised
		/// by EventHandler_PropertyAdded.
		/// </summary>
		private event EventHandler<NamedNestedFamilyFieldIdentifier> _PropertyAdded;
		event EventHandler<NamedNestedFamilyFieldIdentifier> IReferenceValueFormulaViewModel.PropertyAdded
		{
			add
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.add_PropertyAdded";
			var arguments = new StringBuilder();
			// The argument label spells out the full type name as fixed text, so it stays the same
			// even if the event's type changes.
			arguments.Append($@"System.EventHandler<Eldeza.ModelsRepository.DataProvider.NamedNestedFamilyFieldIdentifier> value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			_PropertyAdded += value;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
			}
			remove
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.remove_PropertyAdded";
			var arguments = new StringBuilder();
			arguments.Append($@"System.EventHandler<Eldeza.ModelsRepository.DataProvider.NamedNestedFamilyFieldIdentifier> value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// Same removal rules as for PropertyChanged: an unknown or null handler is ignored.
			_PropertyAdded -= value;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		/// <summary>
		/// Forwards PropertyAdded with the proxy as sender and the identifier payload unchanged.
		/// </summary>
		private void EventHandler_PropertyAdded(object sender, NamedNestedFamilyFieldIdentifier e)
		{
			_PropertyAdded?.Invoke(this, e);
			return;
		}

		/// <summary>
		/// Subscriber list for FunctionAdded, raised by EventHandler_FunctionAdded with the wrapped
		/// object's string payload.
		/// </summary>
		private event EventHandler<string> _FunctionAdded;
		event EventHandler<string> IReferenceValueFormulaViewModel.FunctionAdded
		{
			add
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.add_FunctionAdded";
			var arguments = new StringBuilder();
			// A null handler prints as empty, so the text becomes "value =" followed by two
			// spaces.
			arguments.Append($@"System.EventHandler<string> value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			_FunctionAdded += value;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
			}
			remove
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.remove_FunctionAdded";
			var arguments = new StringBuilder();
			arguments.Append($@"System.EventHandler<string> value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			_FunctionAdded -= value;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		/// <summary>
		/// Passes on the string from the wrapped object exactly as received, including null or
		/// empty text.
		/// </summary>
		private void EventHandler_FunctionAdded(object sender, string e)
		{
			_FunctionAdded?.Invoke(this, e);
			return;
		}

		/// <summary>
		/// Subscriber list for FormulaChanged; unlike the other two formula events it carries plain
		/// EventArgs.
		/// </summary>
		private event EventHandler _FormulaChanged;
		event EventHandler IReferenceValueFormulaViewModel.FormulaChanged
		{
			add
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.add_FormulaChanged";
			var arguments = new StringBuilder();
			arguments.Append($@"System.EventHandler value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			_FormulaChanged += value;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
			}
			remove
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.remove_FormulaChanged";
			var arguments = new StringBuilder();
			arguments.Append($@"System.EventHandler value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			_FormulaChanged -= value;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		/// <summary>
		/// The EventArgs instance received from the wrapped object is passed on, not replaced.
		/// </summary>
		private void EventHandler_FormulaChanged(object sender, EventArgs e)
		{
			_FormulaChanged?.Invoke(this, e);
			return;
		}

		/// <summary>
		/// Takes the wrapped object untyped, plus a logger. The casts below make an object that
		/// lacks any of the three interfaces fail here with InvalidCastException instead of on a
		/// later call.
		/// </summary>
		internal CallLoggerForReferenceValueFormulaViewModel(object __value, ILogger logger)
		{
			// Both guards run before any field is set or any event is hooked.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");
			_logger = logger;
			// The casts run in this order; the first interface the object lacks throws, and at
			// that point no events have been hooked yet.
			_item0 = (IDataErrorInfo)__value;
			_item1 = (INotifyPropertyChanged)__value;
			_item2 = (IReferenceValueFormulaViewModel)__value;
			// These subscriptions give the wrapped object's event lists a reference to the proxy,
			// so the proxy stays reachable as long as the wrapped object is; nothing in this class
			// removes them.
			_item1.PropertyChanged += EventHandler_PropertyChanged;
			_item2.PropertyAdded += EventHandler_PropertyAdded;
			_item2.FunctionAdded += EventHandler_FunctionAdded;
			_item2.FormulaChanged += EventHandler_FormulaChanged;
			return;
		}

		///<inheritdoc/>
		public void FormulaIsChanged()
		{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.FormulaIsChanged";
			var arguments = new StringBuilder();
			// With no parameters the builder stays empty, so the Arguments slot logs an empty
			// string.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// If the wrapped object raises any event during this call, proxy subscribers receive
			// it through the constructor's handlers before the return line is logged.
			_item2.FormulaIsChanged();
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			// Exceptions from the wrapped object are logged once here and rethrown, so the caller
			// still sees the original exception type.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}

		///<inheritdoc/>
		public void EditProperty(ReferenceValueFormulaInline inline, Window parent)
		{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.EditProperty";
			var arguments = new StringBuilder();
			// Each argument appends "type name = value " ending in a space; for an inline X and a
			// null parent the text is "… inline = X System.Windows.Window? parent =" followed by
			// two spaces.
			arguments.Append($@"Eldeza.ExpressionEditor.Visualization.ReferenceValueFormulaInline inline = {inline} ");
			arguments.Append($@"System.Windows.Window? parent = {parent} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			_item2.EditProperty(inline, parent);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}

		///<inheritdoc/>
		public void SaveFormula(ConstantList<IReferenceValueFormulaSubstring> formulaSubstrings, bool invalidSubstringsAreMet)
		{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.SaveFormula";
			var arguments = new StringBuilder();
			arguments.Append($@"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ExpressionEditor.Visualization.Substring.IReferenceValueFormulaSubstring> formulaSubstrings = {formulaSubstrings} ");
			// A bool interpolates as True or False, so this fragment reads "bool
			// invalidSubstringsAreMet = True ".
			arguments.Append($@"bool invalidSubstringsAreMet = {invalidSubstringsAreMet} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// The same list instance and flag are passed on; the proxy neither copies nor inspects
			// the substrings.
			_item2.SaveFormula(formulaSubstrings, invalidSubstringsAreMet);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}

		///<inheritdoc/>
		public void CloseFunctionsWindow()
		{
			// Parameterless like FormulaIsChanged, so only the name and an empty argument string
			// are logged before forwarding.
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.CloseFunctionsWindow";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			_item2.CloseFunctionsWindow();
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}

		///<inheritdoc/>
		public string Error
		{
			get
			{
			// Error is an IDataErrorInfo member, so it is read through _item0 rather than through
			// the formula interface.
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.get_Error";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			string returnValue = _item0.Error;
			stopwatch.Stop();
			// Unlike void members, getters also put the returned value into the return log line.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
			return returnValue;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		///<inheritdoc/>
		public string this[string columnName]
		{
			get
			{
			// The indexer is logged under get_Item, the name C# gives an indexer's getter.
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.get_Item";
			var arguments = new StringBuilder();
			// A null column name prints as empty here and is still passed on to the wrapped
			// indexer.
			arguments.Append($@"string columnName = {columnName} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// The wrapped object's message is returned unchanged, including null or empty text.
			string returnValue = _item0[columnName];
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
			return returnValue;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		///<inheritdoc/>
		public ISelectGuaranteedOrAnyFamilyViewModel SelectGuaranteedOrAnyFamilyViewModel
		{
			get
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.get_SelectGuaranteedOrAnyFamilyViewModel";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// The returned view model is the wrapped object's own instance and is not wrapped in a
			// logging proxy, so calls made on it are not logged here.
			var returnValue = _item2.SelectGuaranteedOrAnyFamilyViewModel;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
			return returnValue;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		///<inheritdoc/>
		public ReferenceValueFormula CurrentFormula
		{
			get
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.get_CurrentFormula";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// The same formula object is handed back; only the property read is logged.
			var returnValue = _item2.CurrentFormula;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
			return returnValue;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		///<inheritdoc/>
		public IEnumerable<IReferenceValueFormulaSubstring> FormulaSubstrings
		{
			get
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.get_FormulaSubstrings";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// The proxy returns the same sequence object it receives, without copying or
			// enumerating it.
			var returnValue = _item2.FormulaSubstrings;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
			return returnValue;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		///<inheritdoc/>
		public bool IsFormulaValid
		{
			get
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.get_IsFormulaValid";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// Reads and writes of this flag are logged as separate get_ and set_ entries.
			bool returnValue = _item2.IsFormulaValid;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
			return returnValue;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
			// The setter logs the new value before assigning it, so the log shows the requested
			// value even if the wrapped setter throws.
			set
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.set_IsFormulaValid";
			var arguments = new StringBuilder();
			arguments.Append($@"bool value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// If the wrapped setter raises PropertyChanged, proxy subscribers receive it through
			// EventHandler_PropertyChanged.
			_item2.IsFormulaValid = value;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			return;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		///<inheritdoc/>
		public ICommand CheckFormulaCommand
		{
			get
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.get_CheckFormulaCommand";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// The command object belongs to the wrapped object, so executing it later does not
			// pass through this proxy or its logging.
			var returnValue = _item2.CheckFormulaCommand;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
			return returnValue;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

		///<inheritdoc/>
		public ICommand ShowFunctionsListCommand
		{
			get
			{
			string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.ReferenceValueFormulaViewModel.get_ShowFunctionsListCommand";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
			// As with CheckFormulaCommand, only fetching the command is logged, not running it.
			var returnValue = _item2.ShowFunctionsListCommand;
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
			return returnValue;
			}
			catch (Exception exception)
			{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
			}
		}
		}

	}
}
