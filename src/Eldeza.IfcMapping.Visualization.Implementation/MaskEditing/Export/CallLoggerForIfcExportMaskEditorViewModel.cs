/*
 * Wraps one view-model object and forwards every member of four interfaces to it, writing a debug
 * log entry before each call and another with the elapsed milliseconds after it. The constructor
 * casts the same object to each interface and re-raises its events with this wrapper as sender. A
 * member that throws is logged as a warning and then rethrown unchanged. Callers bound to the
 * wrapper therefore see the same values, commands and notifications as the inner object, plus a
 * timed trace of every access.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Input;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using Eldeza.IfcMapping;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export
{
	/// <summary>
	/// Logs all calls of the public members of the wrapped view model.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForIfcExportMaskEditorViewModel : IIfcExportMaskEditorViewModel, IIfcMaskEditorViewModel, INotifyPropertyChanged, IDataErrorInfo
	{
		/// <summary>
		/// The values after the template are passed in the order of its placeholders: method name
		/// first, then the argument text built for the call.
		/// </summary>
		private const string MessageTemplate = "{MethodName} is called {Arguments}";
		/// <summary>
		/// Used by void members and event accessors, which log only the elapsed time because they
		/// return no value.
		/// </summary>
		private const string ReturnMessageTemplate = "{MethodName} returns for {ElapsedTime} ms";
		/// <summary>
		/// Used by getters, which log the result together with the time. The result is passed as a
		/// log argument, so the logger decides how it is rendered.
		/// </summary>
		private const string ReturnValueMessageTemplate = "{MethodName} returns {ReturnValue} for {ElapsedTime} ms";
		/// <summary>
		/// Logged at warning level just before the exception is rethrown. No elapsed time is
		/// recorded on this path.
		/// </summary>
		private const string ExceptionThrownTemplate = "{MethodName} throws {@Exception}";

		/// <summary>
		/// The four fields below refer to the same object, each typed as one interface. Each member
		/// reads through the field whose interface declares it.
		/// </summary>
		private readonly IDataErrorInfo __item0;
		private readonly IIfcExportMaskEditorViewModel __item1;
		private readonly IIfcMaskEditorViewModel __item2;
		private readonly INotifyPropertyChanged __item3;
		/// <summary>
		/// Shared by every member. It is set once in the constructor and never replaced.
		/// </summary>
		private readonly ILogger _logger;

		/// <summary>
		/// The value is typed as object and must implement all four interfaces. If it does not, one
		/// of the casts below throws InvalidCastException and no wrapper is built.
		/// </summary>
		internal CallLoggerForIfcExportMaskEditorViewModel(object __value, ILogger logger)
		{
			// Both null checks run before any field is set, so a null argument leaves no
			// half-built wrapper behind.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");

			this._logger = logger;
			// These are plain reference casts. No copy is made, so state changes on the wrapped
			// object show through all four fields.
			__item0 = (IDataErrorInfo)__value;
			__item1 = (IIfcExportMaskEditorViewModel)__value;
			__item2 = (IIfcMaskEditorViewModel)__value;
			__item3 = (INotifyPropertyChanged)__value;

			// These subscriptions must come after the casts, because they go through the fields.
			// They make the inner object hold delegates to this wrapper for as long as it keeps
			// them.
			__item2.MaskUpdateRequested += new EventHandler(Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_MaskUpdateRequested);
			__item2.DependencyInserted += new EventHandler<IfcMaskDependencySubstring>(Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_DependencyInserted);
			__item2.FunctionInserted += new EventHandler<string>(Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_FunctionInserted);
			__item2.FunctionsListRequested += new EventHandler(Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_FunctionsListRequested);
			// PropertyChanged is forwarded like the other events. Bindings attached to the wrapper
			// therefore refresh when the inner object raises it.
			__item3.PropertyChanged += new PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
		}

		/// <summary>
		/// The pattern used by every member: describe the arguments, log the call, start a
		/// stopwatch, delegate, stop it, log the time. On failure it logs a warning and rethrows.
		/// </summary>
		public void UpdateMask(ConstantList<IIfcMaskSubstring> substrings, bool invalidSubstringsAreMet)
		{
			const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.UpdateMask";
			StringBuilder __builder = new StringBuilder();
			// The argument text is built from interpolation, so the list is rendered by its
			// ToString. A null list turns into an empty string rather than throwing.
			__builder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskSubstring> substrings = {substrings} ");
			__builder.Append($"bool invalidSubstringsAreMet = {invalidSubstringsAreMet} ");
			 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
			// The stopwatch starts after the entry log is written, so the logged time covers only
			// the inner call. ElapsedMilliseconds truncates, so a call taking 0.7 ms is logged as
			// 0.
			var __stopWatch = Stopwatch.StartNew();
			try
			{
				// Goes through the mask-editor interface even though the wrapper also holds the
				// export interface.
				__item2.UpdateMask(substrings, invalidSubstringsAreMet);
				__stopWatch.Stop();
				// Runs only if the inner call returned normally. An exception skips it and goes
				// straight to the warning.
				_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
				// A bare throw keeps the original exception object and stack trace, so callers
				// cannot tell the wrapper was in between.
				throw;
			}
		}

		/// <summary>
		/// No arguments are taken, so the builder stays empty and the call entry shows an empty
		/// argument text.
		/// </summary>
		public void MaskIsChanged()
		{
			const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.MaskIsChanged";
			StringBuilder __builder = new StringBuilder();
			 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
			var __stopWatch = Stopwatch.StartNew();
			try
			{
				__item2.MaskIsChanged();
				__stopWatch.Stop();
				_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
				throw;
			}
		}

		/// <summary>
		/// A null function name is passed through to the wrapped object unchanged. It shows up in
		/// the log as an empty value after the equals sign.
		/// </summary>
		public void InsertFunction(string functionName)
		{
			const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.InsertFunction";
			StringBuilder __builder = new StringBuilder();
			// Each argument segment ends with a space, so several arguments join into one line.
			// For example, "a = 1 b = True ".
			__builder.Append($"string functionName = {functionName} ");
			 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
			var __stopWatch = Stopwatch.StartNew();
			try
			{
				__item2.InsertFunction(functionName);
				__stopWatch.Stop();
				_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
				throw;
			}
		}

		/// <summary>
		/// IDataErrorInfo members are read through the first field. Each read of Error writes two
		/// debug entries.
		/// </summary>
		public string Error {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_Error";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					// The wrapper caches nothing. Every get asks the inner object again, so
					// repeated reads can return different values as the mask changes.
					var __result = __item0.Error;
					__stopWatch.Stop();
					// A null Error result is still logged and returned as is.
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// The indexer passes the column name straight through. Validation bindings may call it
		/// often, and every call is logged.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_Item";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"string columnName = {columnName} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					// Whatever message the inner object produces for this column is returned
					// unchanged, including null.
					var __result = __item0[columnName];
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Backing event for the wrapper's own MaskUpdateRequested subscribers. It is separate from
		/// the inner object's event, which is subscribed only once, in the constructor.
		/// </summary>
		private event EventHandler? Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_MaskUpdateRequested;

		/// <summary>
		/// Implemented explicitly, so subscribing requires a reference typed as the interface. The
		/// accessors log and then change only the private backing event, not the inner object's
		/// subscriber list.
		/// </summary>
		event EventHandler IIfcMaskEditorViewModel.MaskUpdateRequested
		{
			add
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.add_MaskUpdateRequested";
				StringBuilder __builder = new StringBuilder();
				// The handler is rendered by its ToString, which for a delegate is its type name
				// rather than the target method.
				__builder.Append($"System.EventHandler? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					// Adding a null handler leaves the backing event as it was, and removing one
					// that was never added does nothing.
					Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_MaskUpdateRequested += value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
			remove
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.remove_MaskUpdateRequested";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.EventHandler? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_MaskUpdateRequested -= value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Called by the inner object's event. It re-raises the event with this wrapper as sender,
		/// so subscribers never see the inner object.
		/// </summary>
		private void Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_MaskUpdateRequested(object? sender, EventArgs e)
		{
			// With no subscribers, the null-conditional call skips the invoke, and the inner event
			// is simply absorbed.
			Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_MaskUpdateRequested?.Invoke(this, e);
		}

		/// <summary>
		/// Same backing-event pattern as MaskUpdateRequested, carrying the inserted dependency
		/// substring as the event argument.
		/// </summary>
		private event EventHandler<IfcMaskDependencySubstring>? Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_DependencyInserted;

		/// <summary>
		/// The add and remove accessors log with the generic handler type spelled out in the
		/// argument text.
		/// </summary>
		event EventHandler<IfcMaskDependencySubstring> IIfcMaskEditorViewModel.DependencyInserted
		{
			add
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.add_DependencyInserted";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.EventHandler<Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependencySubstring>? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_DependencyInserted += value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
			remove
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.remove_DependencyInserted";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.EventHandler<Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependencySubstring>? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_DependencyInserted -= value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// The dependency substring from the inner event is passed on as the same object. Only the
		/// sender is replaced.
		/// </summary>
		private void Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_DependencyInserted(object? sender, IfcMaskDependencySubstring e)
		{
			Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_DependencyInserted?.Invoke(this, e);
		}

		/// <summary>
		/// Backing event for FunctionInserted. Its string argument is forwarded as given.
		/// </summary>
		private event EventHandler<string>? Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionInserted;

		/// <summary>
		/// Explicit interface event. Its accessors log each subscribe and unsubscribe before
		/// changing the private backing event.
		/// </summary>
		event EventHandler<string> IIfcMaskEditorViewModel.FunctionInserted
		{
			add
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.add_FunctionInserted";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.EventHandler<string>? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionInserted += value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
			remove
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.remove_FunctionInserted";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.EventHandler<string>? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionInserted -= value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Forwards the inserted function text with the wrapper as sender.
		/// </summary>
		private void Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_FunctionInserted(object? sender, string e)
		{
			Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionInserted?.Invoke(this, e);
		}

		/// <summary>
		/// Export-specific members are read through the export interface field. Mask-editor members
		/// further down use the mask-editor field.
		/// </summary>
		public IfcMappingPropertyExportMask CurrentMask {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_CurrentMask";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					// The returned mask is the inner object's own instance, and it is logged
					// through the value template.
					var __result = __item1.CurrentMask;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the inner object's list as given. Logging renders it through the logger, which
		/// may show only the collection's type.
		/// </summary>
		public ConstantList<IfcExportMaskDependencyViewModel> Dependencies {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_Dependencies";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = __item1.Dependencies;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// From this property on, the getters read through the mask-editor field.
		/// </summary>
		public IfcMaskEditorContext CurrentContext {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_CurrentContext";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					// Only the returned context is logged. Any later changes to it are not traced.
					var __result = __item2.CurrentContext;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Read on every call, so the log shows one entry pair for each binding refresh.
		/// </summary>
		public ConstantList<IIfcMaskSubstring> MaskSubstrings {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_MaskSubstrings";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = __item2.MaskSubstrings;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// The boolean comes straight from the inner object. The wrapper does not validate the mask
		/// itself.
		/// </summary>
		public bool IsMaskValid {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_IsMaskValid";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = __item2.IsMaskValid;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Same forwarding as IsMaskValid. The returned value is whatever the inner object reports
		/// at the moment of the call.
		/// </summary>
		public bool IsEditingSupported {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_IsEditingSupported";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = __item2.IsEditingSupported;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// The command object is returned unchanged. Executing it runs on the inner object's
		/// command directly, so Execute and CanExecute calls are not logged here.
		/// </summary>
		public ICommand AddDependencyCommand {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_AddDependencyCommand";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = __item2.AddDependencyCommand;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Like AddDependencyCommand, only the getter is traced. Use of the returned command is
		/// not.
		/// </summary>
		public ICommand RemoveDependencyCommand {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_RemoveDependencyCommand";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = __item2.RemoveDependencyCommand;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the inner object's command. The wrapper adds no checking of its own.
		/// </summary>
		public ICommand CheckMaskCommand {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_CheckMaskCommand";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = __item2.CheckMaskCommand;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// The wrapper re-raises FunctionsListRequested from the inner object, so subscribers can
		/// respond even if the request comes from this command.
		/// </summary>
		public ICommand ShowFunctionsListCommand {
			get
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.get_ShowFunctionsListCommand";
				StringBuilder __builder = new StringBuilder();
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = __item2.ShowFunctionsListCommand;
					__stopWatch.Stop();
					_logger.Debug(ReturnValueMessageTemplate, MethodName, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Backing event for FunctionsListRequested, which the constructor fed from the inner
		/// object's event.
		/// </summary>
		private event EventHandler? Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionsListRequested;

		/// <summary>
		/// Explicit implementation. Each accessor is logged and timed like a method call.
		/// </summary>
		event EventHandler IIfcMaskEditorViewModel.FunctionsListRequested
		{
			add
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.add_FunctionsListRequested";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.EventHandler? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionsListRequested += value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
			remove
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.remove_FunctionsListRequested";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.EventHandler? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionsListRequested -= value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Passes the original EventArgs on and swaps only the sender.
		/// </summary>
		private void Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_FunctionsListRequested(object? sender, EventArgs e)
		{
			Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionsListRequested?.Invoke(this, e);
		}

		/// <summary>
		/// Backing event for PropertyChanged subscribers on the wrapper, which are often data
		/// bindings.
		/// </summary>
		private event PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

		/// <summary>
		/// Declared nullable, matching INotifyPropertyChanged under the nullable context enabled at
		/// the top of the file.
		/// </summary>
		event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
		{
			add
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.add_PropertyChanged";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					// Subscribers are stored only on the wrapper. The inner object's
					// PropertyChanged keeps just the single forwarding handler set up in the
					// constructor.
					System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
			remove
			{
				const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export.IfcExportMaskEditorViewModel.remove_PropertyChanged";
				StringBuilder __builder = new StringBuilder();
				__builder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
				 _logger.Debug(MessageTemplate, MethodName, __builder.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					// Removing a handler that was never added leaves the backing event unchanged,
					// and the call is still logged.
					System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
					__stopWatch.Stop();
					_logger.Debug(ReturnMessageTemplate, MethodName,  __stopWatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning(ExceptionThrownTemplate, MethodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Forwards change notifications without logging them. Unlike member calls, raised events
		/// are not traced.
		/// </summary>
		private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			// The property name in the event arguments is passed through as is, so it names a
			// property the wrapper also exposes.
			System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
		}
	}
}
