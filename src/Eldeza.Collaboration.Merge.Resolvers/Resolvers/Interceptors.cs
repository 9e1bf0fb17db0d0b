/*
 * Wraps five merge conflict resolvers in logging proxies, and each proxy passes Resolve on to the
 * wrapped object unchanged. A proxy is built from an untyped object and a logger, and the
 * constructor casts that object to both the non-generic and the typed resolver interface. On each
 * call the proxy logs the method name and both arguments at debug level. It then times the inner
 * call with a Stopwatch and logs the elapsed milliseconds when the call returns. If the inner call
 * throws, the proxy logs the exception as a warning and rethrows it.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.Merge.Resolvers;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers
{
	using System;

	/// <summary>
	/// DebuggerStepThrough makes the debugger step through this wrapper instead of stopping in it,
	/// so stepping into Resolve lands in the wrapped resolver.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForAddReferenceToCollectionResolver:IMergeConflictResolver<AddReferenceToCollectionResolutionData>,IMergeConflictResolver
	{
		/// <summary>
		/// __value is typed as object and is cast twice below. The logger guard runs before the
		/// casts, so a non-null __value of the wrong type with a null logger is reported as a null
		/// logger, not as a failed cast.
		/// </summary>
		internal CallLoggerForAddReferenceToCollectionResolver(object __value,ILogger  logger)
		{
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
			_logger=logger;
			// A hard cast, not "as": an object that implements only one of the two interfaces
			// throws InvalidCastException here, so no proxy is built with a null field.
			__item0=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver)__value;
			__item1=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.AddReferenceToCollectionResolutionData>)__value;
		}

		/// <summary>
		/// The same object as __item1, seen through the non-generic resolver interface.
		/// </summary>
		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver __item0;
		/// <summary>
		/// The typed view of the wrapped resolver; Resolve forwards to this field.
		/// </summary>
		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.AddReferenceToCollectionResolutionData> __item1;
		private readonly global::Prisarix.Common.Logging.ILogger  _logger;

		public void Resolve(global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess,global::Eldeza.Collaboration.Merge.Data.Resolutions.AddReferenceToCollectionResolutionData resolutionData)
		{
			// The logged class name is the wrapped resolver's, not this proxy's, so log entries
			// read as if the resolver itself logged them. The joined name is a compile-time
			// constant.
			const string __className="Eldeza.Collaboration.Merge.Resolvers.Resolvers.AddReferenceToCollectionResolver";
			const string __methodName="Resolve";
			const string __fullMethodName=__className+"."+__methodName;
			StringBuilder __arguments=new StringBuilder();
			// Concatenation calls ToString on the argument, and a null argument concatenates as an
			// empty string, so a null shows as nothing after the equals sign and does not throw.
			// Each fragment ends with a space that separates it from the next one.
			__arguments.Append("Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = "+repositoryAccess+" ");
			__arguments.Append("Eldeza.Collaboration.Merge.Data.Resolutions.AddReferenceToCollectionResolutionData resolutionData = "+resolutionData+" ");
			// The argument text is built before this call whatever the logger's level, so each
			// argument's ToString runs on every call.
			_logger.Debug("{MethodName} is called {Arguments}",__fullMethodName,__arguments.ToString());
			// Started after the entry log, so the measured time leaves out the argument formatting
			// and covers only the inner Resolve.
			var __sw=Stopwatch.StartNew();
			try
			{
				__item1.Resolve(repositoryAccess,resolutionData);
				// Stopped only on success, so a call that throws logs no elapsed time.
				__sw.Stop();
				// ElapsedMilliseconds truncates to whole milliseconds: a call that takes 0.8 ms
				// logs 0.
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",__fullMethodName,__sw.ElapsedMilliseconds);
			}
			catch(Exception __ex)
			{
				// Catches every exception type and passes the exception object to the logger as an
				// argument, not as formatted text.
				_logger.Warning("{MethodName} throws {@Exception}",__fullMethodName,__ex);
				// A bare throw keeps the original stack trace, so the caller sees the inner
				// resolver's exception as if no proxy were in between.
				throw;
			}
		}
	}

	/// <summary>
	/// Same wrapper shape around the resolver for ClearInstanceValueResolutionData; only the types
	/// and the logged class name differ.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForClearInstanceValueResolver:IMergeConflictResolver<ClearInstanceValueResolutionData>,IMergeConflictResolver
	{
		internal CallLoggerForClearInstanceValueResolver(object __value,ILogger  logger)
		{
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
			_logger=logger;
			__item0=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver)__value;
			// Both casts target the ClearInstanceValueResolutionData forms, so a resolver written
			// for another data type fails construction here.
			__item1=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.ClearInstanceValueResolutionData>)__value;
		}

		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver __item0;
		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.ClearInstanceValueResolutionData> __item1;
		private readonly global::Prisarix.Common.Logging.ILogger  _logger;

		public void Resolve(global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess,global::Eldeza.Collaboration.Merge.Data.Resolutions.ClearInstanceValueResolutionData resolutionData)
		{
			// The full logged name becomes
			// "Eldeza.Collaboration.Merge.Resolvers.Resolvers.ClearInstanceValueResolver.Resolve".
			const string __className="Eldeza.Collaboration.Merge.Resolvers.Resolvers.ClearInstanceValueResolver";
			const string __methodName="Resolve";
			const string __fullMethodName=__className+"."+__methodName;
			StringBuilder __arguments=new StringBuilder();
			__arguments.Append("Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = "+repositoryAccess+" ");
			__arguments.Append("Eldeza.Collaboration.Merge.Data.Resolutions.ClearInstanceValueResolutionData resolutionData = "+resolutionData+" ");
			_logger.Debug("{MethodName} is called {Arguments}",__fullMethodName,__arguments.ToString());
			var __sw=Stopwatch.StartNew();
			try
			{
				// The arguments go on exactly as given, nulls included; the proxy does no null
				// checks of its own.
				__item1.Resolve(repositoryAccess,resolutionData);
				__sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",__fullMethodName,__sw.ElapsedMilliseconds);
			}
			catch(Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}",__fullMethodName,__ex);
				throw;
			}
		}
	}

	/// <summary>
	/// Logging wrapper for the resolver of DeprecateProductResolutionData, built and called the
	/// same way as the wrappers above.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForDeprecateProductResolver:IMergeConflictResolver<DeprecateProductResolutionData>,IMergeConflictResolver
	{
		internal CallLoggerForDeprecateProductResolver(object __value,ILogger  logger)
		{
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
			_logger=logger;
			__item0=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver)__value;
			// If this cast fails after the first one succeeded, the constructor throws and the
			// fields already set are discarded along with the object.
			__item1=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.DeprecateProductResolutionData>)__value;
		}

		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver __item0;
		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.DeprecateProductResolutionData> __item1;
		private readonly global::Prisarix.Common.Logging.ILogger  _logger;

		public void Resolve(global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess,global::Eldeza.Collaboration.Merge.Data.Resolutions.DeprecateProductResolutionData resolutionData)
		{
			const string __className="Eldeza.Collaboration.Merge.Resolvers.Resolvers.DeprecateProductResolver";
			const string __methodName="Resolve";
			const string __fullMethodName=__className+"."+__methodName;
			StringBuilder __arguments=new StringBuilder();
			__arguments.Append("Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = "+repositoryAccess+" ");
			__arguments.Append("Eldeza.Collaboration.Merge.Data.Resolutions.DeprecateProductResolutionData resolutionData = "+resolutionData+" ");
			_logger.Debug("{MethodName} is called {Arguments}",__fullMethodName,__arguments.ToString());
			var __sw=Stopwatch.StartNew();
			try
			{
				// Any return value or side effect comes only from the wrapped resolver; the proxy
				// adds logging and timing and nothing else.
				__item1.Resolve(repositoryAccess,resolutionData);
				__sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",__fullMethodName,__sw.ElapsedMilliseconds);
			}
			catch(Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}",__fullMethodName,__ex);
				throw;
			}
		}
	}

	/// <summary>
	/// Logging wrapper for the resolver of RemoveDeprecatedProductAvailableInstancesResolutionData.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForRemoveDeprecatedProductAvailableInstancesResolver:IMergeConflictResolver<RemoveDeprecatedProductAvailableInstancesResolutionData>,IMergeConflictResolver
	{
		internal CallLoggerForRemoveDeprecatedProductAvailableInstancesResolver(object __value,ILogger  logger)
		{
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
			_logger=logger;
			__item0=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver)__value;
			__item1=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.RemoveDeprecatedProductAvailableInstancesResolutionData>)__value;
		}

		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver __item0;
		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.RemoveDeprecatedProductAvailableInstancesResolutionData> __item1;
		private readonly global::Prisarix.Common.Logging.ILogger  _logger;

		public void Resolve(global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess,global::Eldeza.Collaboration.Merge.Data.Resolutions.RemoveDeprecatedProductAvailableInstancesResolutionData resolutionData)
		{
			const string __className="Eldeza.Collaboration.Merge.Resolvers.Resolvers.RemoveDeprecatedProductAvailableInstancesResolver";
			const string __methodName="Resolve";
			const string __fullMethodName=__className+"."+__methodName;
			StringBuilder __arguments=new StringBuilder();
			__arguments.Append("Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = "+repositoryAccess+" ");
			// With a long data type name such as this one, the type name is written into every
			// entry log line before the argument's own text.
			__arguments.Append("Eldeza.Collaboration.Merge.Data.Resolutions.RemoveDeprecatedProductAvailableInstancesResolutionData resolutionData = "+resolutionData+" ");
			_logger.Debug("{MethodName} is called {Arguments}",__fullMethodName,__arguments.ToString());
			var __sw=Stopwatch.StartNew();
			try
			{
				// Timing wraps only this call, so a slow ToString of the arguments does not
				// inflate the logged milliseconds.
				__item1.Resolve(repositoryAccess,resolutionData);
				__sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",__fullMethodName,__sw.ElapsedMilliseconds);
			}
			catch(Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}",__fullMethodName,__ex);
				throw;
			}
		}
	}

	/// <summary>
	/// Logging wrapper for the resolver of RemoveProductDependenciesFromCycleResolutionData, the
	/// last of the five proxies.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForRemoveProductDependenciesFromCycleResolver:IMergeConflictResolver<RemoveProductDependenciesFromCycleResolutionData>,IMergeConflictResolver
	{
		internal CallLoggerForRemoveProductDependenciesFromCycleResolver(object __value,ILogger  logger)
		{
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
			_logger=logger;
			__item0=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver)__value;
			__item1=(global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.RemoveProductDependenciesFromCycleResolutionData>)__value;
		}

		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver __item0;
		private readonly global::Eldeza.Collaboration.Merge.Resolvers.IMergeConflictResolver<Eldeza.Collaboration.Merge.Data.Resolutions.RemoveProductDependenciesFromCycleResolutionData> __item1;
		private readonly global::Prisarix.Common.Logging.ILogger  _logger;

		public void Resolve(global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess,global::Eldeza.Collaboration.Merge.Data.Resolutions.RemoveProductDependenciesFromCycleResolutionData resolutionData)
		{
			const string __className="Eldeza.Collaboration.Merge.Resolvers.Resolvers.RemoveProductDependenciesFromCycleResolver";
			const string __methodName="Resolve";
			const string __fullMethodName=__className+"."+__methodName;
			StringBuilder __arguments=new StringBuilder();
			__arguments.Append("Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = "+repositoryAccess+" ");
			__arguments.Append("Eldeza.Collaboration.Merge.Data.Resolutions.RemoveProductDependenciesFromCycleResolutionData resolutionData = "+resolutionData+" ");
			_logger.Debug("{MethodName} is called {Arguments}",__fullMethodName,__arguments.ToString());
			var __sw=Stopwatch.StartNew();
			try
			{
				// When this throws, the Stop call below is skipped and control goes straight to
				// the warning.
				__item1.Resolve(repositoryAccess,resolutionData);
				__sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",__fullMethodName,__sw.ElapsedMilliseconds);
			}
			catch(Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}",__fullMethodName,__ex);
				// Rethrowing keeps the proxy invisible to callers' error handling: the exception
				// type they catch is the inner resolver's.
				throw;
			}
		}
	}
}
