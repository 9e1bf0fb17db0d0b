/*
 * Wraps one object that implements both IConcurrentCreateConstructionViewModel and
 * INotifyPropertyChanged, and logs every member access. Each accessor writes a Debug entry on
 * entry, with the value for setters. It then forwards to the wrapped view model. Afterwards it
 * writes a second Debug entry with the elapsed milliseconds, plus the result for getters. On an
 * exception it writes a Warning with the exception and rethrows it. PropertyChanged from the
 * wrapped object is raised again with the wrapper as sender, so bindings attached to the wrapper
 * see the wrapper as the source of each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

using Eldeza.Constructions.ClientLogic;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Guard;
using Prisarix.Common.Logging;
namespace Eldeza.Constructions.ClientCommands.AddNewConstruction
{
   /// <summary>
   /// DebuggerStepThrough makes the debugger skip these logging bodies when stepping.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough, InterceptorProxyClass]
   internal sealed class CallLoggerForConcurrentCreateConstructionViewModel : IConcurrentCreateConstructionViewModel, System.ComponentModel.INotifyPropertyChanged
   {
      /// <summary>
      /// __item0 and __item1 are the same wrapped object, cast to its two interfaces. Property
      /// calls go through __item0. __item1 is used only to subscribe to change notifications.
      /// </summary>
      private readonly Eldeza.Constructions.ClientCommands.AddNewConstruction.IConcurrentCreateConstructionViewModel __item0;
      private readonly global::System.ComponentModel.INotifyPropertyChanged __item1;
      private readonly global::Prisarix.Common.Logging.ILogger _logger;
      /// <summary>
      /// Holds the handlers that subscribe to the wrapper. Only the forwarding method below raises
      /// it. Handlers are stored here and are never passed on to the wrapped object.
      /// </summary>
      private event global::System.ComponentModel.PropertyChangedEventHandler? @System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
      /// <summary>
      /// The event is implemented explicitly, so code can subscribe only through an
      /// INotifyPropertyChanged reference to the wrapper. Subscribing and unsubscribing are both
      /// logged like any other member.
      /// </summary>
      event global::System.ComponentModel.PropertyChangedEventHandler? global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
      {
         add
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.add_PropertyChanged";
            var args = new global::System.Text.StringBuilder();
            // Interpolating a delegate calls its ToString, which gives the delegate type name, not
            // the target method. All subscriptions therefore look alike in the log.
            args.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               // Adding null leaves the handler list unchanged. Adding the same handler twice
               // makes it run twice per notification.
               @System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
         remove
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.remove_PropertyChanged";
            var args = new global::System.Text.StringBuilder();
            args.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               // Removing a handler removes its last added occurrence. Removing a handler that was
               // never added leaves the list unchanged and raises no error.
               @System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
      }
      /// <summary>
      /// Receives PropertyChanged from the wrapped object and passes the same event args on, with
      /// this wrapper as sender. With no subscribers, the null-conditional Invoke does nothing.
      /// These forwarded notifications are not logged.
      /// </summary>
      private void @System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
      {
         @System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
      }
      /// <summary>
      /// Takes the wrapped object as object because one instance must serve as both interfaces. If
      /// it lacks either interface, a cast below throws InvalidCastException and construction
      /// fails.
      /// </summary>
      internal CallLoggerForConcurrentCreateConstructionViewModel(object __value, global::Prisarix.Common.Logging.ILogger logger)
      {
         global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
         global::Guard.ThrowIf.Argument.IsNull(logger, "logger");
         _logger = logger;
         // This cast runs before the subscription, so a failed cast leaves the wrapped object
         // without a handler pointing at this wrapper.
         __item0 = (global::Eldeza.Constructions.ClientCommands.AddNewConstruction.IConcurrentCreateConstructionViewModel)__value;
         __item1 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
         // Subscribes once, for the wrapper's whole life. From then on the wrapped object keeps a
         // reference to this wrapper through the handler. Changes raised before anyone subscribes
         // to the wrapper are dropped by the null check in the forwarding method.
         __item1.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(@System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
      }
      /// <summary>
      /// Read-only list of kinds, passed through unchanged. As in every getter here, the args
      /// builder stays empty, so Arguments is logged as an empty string.
      /// </summary>
      public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.BasicData.Constructions.ConstructionKind> Kinds
      {
         get
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.get_Kinds";
            var args = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               var __gen_result = __item0.Kinds;
               stopWatch.Stop();
               // The list is handed to the logger as a single value, and the logger decides how to
               // render it.
               _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __gen_result, stopWatch.ElapsedMilliseconds);
               return __gen_result;
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
      }
      /// <summary>
      /// Kind is read and written on the wrapped view model. The wrapper keeps no copy, so each get
      /// shows the current wrapped value.
      /// </summary>
      public global::Eldeza.ModelsRepository.BasicData.Constructions.ConstructionKind Kind
      {
         get
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.get_Kind";
            var args = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               var __gen_result = __item0.Kind;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __gen_result, stopWatch.ElapsedMilliseconds);
               return __gen_result;
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
         set
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.set_Kind";
            var args = new global::System.Text.StringBuilder();
            // ConstructionKind is an enum, so interpolation writes the member name, for example
            // Level. An undefined value is written as its number.
            args.Append($"Eldeza.ModelsRepository.BasicData.Constructions.ConstructionKind value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               // Any validation or change notification belongs to the wrapped setter. A
               // notification it raises comes back through the forwarding method with the wrapper
               // as sender.
               __item0.Kind = value;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
      }
      /// <summary>
      /// ConstructionName follows the same pattern: logged get and set that pass through to the
      /// wrapped view model.
      /// </summary>
      public string ConstructionName
      {
         get
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.get_ConstructionName";
            var args = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               var __gen_result = __item0.ConstructionName;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __gen_result, stopWatch.ElapsedMilliseconds);
               return __gen_result;
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
         set
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.set_ConstructionName";
            var args = new global::System.Text.StringBuilder();
            // A null value is interpolated as an empty string, so the log shows "value = " before
            // the wrapped setter decides what to do with null.
            args.Append($"string value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               __item0.ConstructionName = value;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
      }
      /// <summary>
      /// ConstructionNumber follows the same logging and forwarding pattern as ConstructionName.
      /// </summary>
      public string ConstructionNumber
      {
         get
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.get_ConstructionNumber";
            var args = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               var __gen_result = __item0.ConstructionNumber;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __gen_result, stopWatch.ElapsedMilliseconds);
               return __gen_result;
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
         set
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.set_ConstructionNumber";
            var args = new global::System.Text.StringBuilder();
            // The number text is copied into the Debug entry, so everything typed into this field
            // appears in the log.
            args.Append($"string value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               __item0.ConstructionNumber = value;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __gen_ex)
            {
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
      }
      /// <summary>
      /// CanCreate is read-only and is fetched from the wrapped object on every access. Each read,
      /// for example each binding re-evaluation, adds two Debug entries to the log.
      /// </summary>
      public bool CanCreate
      {
         get
         {
            const string MethodName = "Eldeza.Constructions.ClientCommands.AddNewConstruction.ConcurrentCreateConstructionViewModel.get_CanCreate";
            var args = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
               // The result is not cached, so it reflects the wrapped view model's state at the
               // moment of the read.
               var __gen_result = __item0.CanCreate;
               stopWatch.Stop();
               _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __gen_result, stopWatch.ElapsedMilliseconds);
               return __gen_result;
            }
            catch (global::System.Exception __gen_ex)
            {
               // The Warning entry carries the exception. A bare throw then passes the original
               // exception on to the caller with its stack trace.
               _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
               throw;
            }
         }
      }
   }
}
