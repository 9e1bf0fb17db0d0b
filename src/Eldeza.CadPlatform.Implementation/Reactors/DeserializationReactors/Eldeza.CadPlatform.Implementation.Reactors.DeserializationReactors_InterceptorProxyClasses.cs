/*
 * Wraps CadDbObjectDeserializationReactor in a logging proxy that implements the same two
 * interfaces. Each ObjectDeserialized call writes a debug entry with the method name and a text
 * rendering of its arguments. It then times the forwarded call with a stopwatch and logs the
 * elapsed milliseconds on success. If the wrapped call throws, the exception is logged as a
 * warning and rethrown, so callers see the same failure they would without the proxy.
 */
#pragma warning disable 108 // Prohibit: xxx hides inherited member xxx.Use the new keyword if hiding was intended.
#pragma warning disable 162 // Unreachable code detected.
#pragma warning disable 219 // The variable xxx is assigned but its value is never used.
#pragma warning disable 414 // The field _xxx is assigned but its value is never used.
#pragma warning disable 114 // The member xxx.xxx hides the inherited member xxx.xxx. Use the new keyword if hiding was intended.
#pragma warning disable 260 // Missing partial modifier on declaration of type 'xxx'; another partial declaration of this type exists.
#pragma warning disable 472 // The result of comparing value type 'xxx' with null is predefined as 'false', since values of value type 'xxx' always are never null .
#pragma warning disable 612 // warning CS0612: 'AAA.member' is obsolete
#pragma warning disable 660 // warning CS0660: 'AAA.operator==(AAA, AAA)' defines operator == or operator != but does not override Object.Equals(object o)
#pragma warning disable 661 // warning CS0661: 'AAA.operator==(AAA, AAA)' defines operator == or operator != but does not override Object.GetHashCode()
#pragma warning disable 693 // Type parameter has the same name as the type parameter from outer type 'xxx'
#pragma warning disable 1591 // Disable warning '...no comment...'

using System;
using System.Diagnostics;

#nullable enable

namespace Eldeza.CadPlatform.Implementation.Reactors.DeserializationReactors
{
	[System.Diagnostics.DebuggerStepThroughAttribute]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForCadDbObjectDeserializationReactor : Eldeza.CadPlatform.Reactors.DeserializationReactors.ICadDbObjectDeserializationReactor, Prisarix.CadInterop.Reactors.ObjectReactors.IDbObjectDeserializationReactor
	{
		private readonly global::Eldeza.CadPlatform.Reactors.DeserializationReactors.ICadDbObjectDeserializationReactor __item0;
		/// <summary>
		/// Interop-facing view of the wrapped object, which both methods forward to.
		/// </summary>
		private readonly global::Prisarix.CadInterop.Reactors.ObjectReactors.IDbObjectDeserializationReactor __item1;
		private readonly global::Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// Takes the target as object and casts it to both interfaces, so construction fails with
		/// an InvalidCastException unless the value implements both.
		/// </summary>
		internal CallLoggerForCadDbObjectDeserializationReactor(object __value, Prisarix.Common.Logging.ILogger logger)
		{
			global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			__item0 = ((global::Eldeza.CadPlatform.Reactors.DeserializationReactors.ICadDbObjectDeserializationReactor)( __value ));
			__item1 = ((global::Prisarix.CadInterop.Reactors.ObjectReactors.IDbObjectDeserializationReactor)( __value ));
		}

		public void ObjectDeserialized(global::Prisarix.CadInterop.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.CustomObjects.CadDbObjectBase cadDbObjectBase)
		{

			// Both overloads log the same method name, so only the argument text shows which
			// overload ran.
			string __methodName = "Eldeza.CadPlatform.Implementation.Reactors.DeserializationReactors.CadDbObjectDeserializationReactor.ObjectDeserialized";
			System.Text.StringBuilder __sb = new System.Text.StringBuilder();
			// The environment argument is logged as fixed text rather than its value.
			__sb.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			// Interpolation renders the object through its ToString, and a null reference becomes
			// an empty string.
			__sb.Append($"Prisarix.CadInterop.Objects.CustomObjects.CadDbObjectBase cadDbObjectBase = {cadDbObjectBase} ");
			string? __arguments = __sb.ToString();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments);
			// Started after the entry log, so the reported time covers only the wrapped call.
			global::System.Diagnostics.Stopwatch? __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				__item1.ObjectDeserialized(cadEnvironment, cadDbObjectBase);
				__stopwatch.Stop();
				// Logged only on normal return; the throwing path reports no elapsed time.
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
				return;
			}
			catch(Exception __exception)
			{
				// The exception is passed to the log as an argument, and the bare throw rethrows
				// it with its original stack trace.
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <summary>
		/// Entity overload; it is identical to the one above apart from the argument type it
		/// formats and forwards.
		/// </summary>
		public void ObjectDeserialized(global::Prisarix.CadInterop.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.CustomObjects.CadDbEntityBase cadDbEntityBase)
		{

			string __methodName = "Eldeza.CadPlatform.Implementation.Reactors.DeserializationReactors.CadDbObjectDeserializationReactor.ObjectDeserialized";
			System.Text.StringBuilder __sb = new System.Text.StringBuilder();
			__sb.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			__sb.Append($"Prisarix.CadInterop.Objects.CustomObjects.CadDbEntityBase cadDbEntityBase = {cadDbEntityBase} ");
			string? __arguments = __sb.ToString();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments);
			global::System.Diagnostics.Stopwatch? __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				__item1.ObjectDeserialized(cadEnvironment, cadDbEntityBase);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
				return;
			}
			catch(Exception __exception)
			{
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
	}

}
