/*
 * Wraps an object that implements both ICadDatabaseReactor and IDatabaseReactor and logs each
 * database-reactor callback around the call it forwards. Each public method builds a text of its
 * arguments, writes a Debug entry under a fixed method name and starts a Stopwatch. It then calls
 * the same method on the wrapped object through its IDatabaseReactor view and, on return, logs the
 * elapsed milliseconds at Debug. If the call throws, the exception is logged at Warning and
 * rethrown unchanged, so callers see the same failure they would see without the wrapper.
 */
#nullable disable
#region Предупреждения компилятора
#pragma warning disable CS0108
#endregion
using System;
using System.Linq;
using System.Text;
using Prisarix.CadInterop;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Objects.Primitives;
using ICadDbObjectReadOnly = Prisarix.CadInterop.Objects.ICadDbObjectReadOnly;
using IDatabaseReactor = Prisarix.CadInterop.Reactors.DatabaseReactors.IDatabaseReactor;

#nullable disable
namespace Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors
{
	[System.Diagnostics.DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	internal sealed class CallLoggerForCadDatabaseReactor : ICadDatabaseReactor, IDatabaseReactor
	{
		/// <summary>
		/// Both fields refer to the same wrapped object, cast to each interface it implements;
		/// every forwarding method below calls through __item1.
		/// </summary>
		private readonly ICadDatabaseReactor __item0;
		private readonly IDatabaseReactor __item1;
		/// <summary>
		/// Receives two Debug entries per successful call, and one Debug entry plus one Warning
		/// entry per failing call.
		/// </summary>
		private readonly Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// The guards reject a null object or logger first. Both casts then run eagerly, so an
		/// object lacking either interface fails here with InvalidCastException rather than at its
		/// first callback.
		/// </summary>
		internal CallLoggerForCadDatabaseReactor(
			global::System.Object __value,
			Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (global::Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.ICadDatabaseReactor)__value;
			__item1 = (global::Prisarix.CadInterop.Reactors.DatabaseReactors.IDatabaseReactor)__value;
		}

		/// <summary>
		/// Logs and forwards ObjectAppended, passing the three arguments through untouched and in
		/// the same order.
		/// </summary>
		public void ObjectAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
		{
			// The logged name is this constant rather than a runtime lookup, so log entries keep
			// this text regardless of the wrapper's own name.
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.ObjectAppended";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			// cadEnvironment is logged as fixed text, never by value. database and dbObject are
			// rendered through ToString by interpolation, and a null dbObject leaves its slot
			// empty.
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.ICadDbObjectReadOnly dbObject = {dbObject} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			// Timing starts only after the argument text and the first log entry are written, so
			// their cost is not included in the reported milliseconds.
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.ObjectAppended(cadEnvironment, database, dbObject);
				watch.Stop();
				// The elapsed time is logged only on a normal return; the failing path writes no
				// timing entry.
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				// Logs the exception object itself at Warning, then rethrows it with a bare throw,
				// which keeps the original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Follows the same logging and timing steps as ObjectAppended and forwards
		/// ObjectUnAppended with unchanged arguments.
		/// </summary>
		public void ObjectUnAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.ObjectUnAppended";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.ICadDbObjectReadOnly dbObject = {dbObject} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.ObjectUnAppended(cadEnvironment, database, dbObject);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Same steps as ObjectAppended, forwarding ObjectReAppended through __item1.
		/// </summary>
		public void ObjectReAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.ObjectReAppended";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.ICadDbObjectReadOnly dbObject = {dbObject} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.ObjectReAppended(cadEnvironment, database, dbObject);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Same steps as ObjectAppended, forwarding ObjectOpenedForModify; the wrapper itself never
		/// opens or changes dbObject.
		/// </summary>
		public void ObjectOpenedForModify(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.ObjectOpenedForModify";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.ICadDbObjectReadOnly dbObject = {dbObject} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.ObjectOpenedForModify(cadEnvironment, database, dbObject);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Same steps as ObjectAppended, forwarding ObjectModified with the object as received.
		/// </summary>
		public void ObjectModified(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.ObjectModified";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.ICadDbObjectReadOnly dbObject = {dbObject} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.ObjectModified(cadEnvironment, database, dbObject);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Besides the three shared arguments, the erased flag is appended and shows as True or
		/// False, the text that bool.ToString produces.
		/// </summary>
		public void ObjectErased(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject, System.Boolean erased)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.ObjectErased";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.ICadDbObjectReadOnly dbObject = {dbObject} ");
			argumentBuilder.Append($@"bool erased = {erased} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.ObjectErased(cadEnvironment, database, dbObject, erased);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Logs the header system variable name as given and passes it unchanged to the wrapped
		/// reactor; a null name leaves its slot empty in the log text.
		/// </summary>
		public void HeaderSysVarWillChange(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, System.String name)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.HeaderSysVarWillChange";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"string name = {name} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.HeaderSysVarWillChange(cadEnvironment, database, name);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Same steps as HeaderSysVarWillChange. The two callbacks are forwarded independently, and
		/// this wrapper neither pairs nor orders them.
		/// </summary>
		public void HeaderSysVarChanged(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, System.String name)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.HeaderSysVarChanged";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"string name = {name} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.HeaderSysVarChanged(cadEnvironment, database, name);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Interpolating the ids array writes the array's type name, not its elements, so the log
		/// shows neither the count nor the ids. The array itself reaches the wrapped reactor
		/// unchanged.
		/// </summary>
		public void ProxyResurrectionCompleted(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, System.String appName, ObjectId[] ids)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.ProxyResurrectionCompleted";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			argumentBuilder.Append($@"string appName = {appName} ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.ObjectId[] ids = {ids} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.ProxyResurrectionCompleted(cadEnvironment, database, appName, ids);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Goodbye takes only the environment and database, so its argument text has two parts. A
		/// Goodbye that throws is still logged at Warning and rethrown like the others.
		/// </summary>
		public void Goodbye(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.CadDatabaseReactor.Goodbye";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseReadonlyCookie database = {database} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.Goodbye(cadEnvironment, database);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
