/*
 * Wraps an ICloner so that each cloning, model restore and translation call is written to a logger
 * on its way in and out, while the wrapped instance does the actual work. Every method follows the
 * same order. It builds a text of the arguments and logs it at Debug, then times the inner call
 * with a Stopwatch, then logs the result and elapsed milliseconds at Debug and returns the result
 * unchanged. If the inner call throws, the exception is logged at Warning and rethrown with its
 * original stack trace, so callers see the same outcome as without the wrapper. The two fields are
 * set once in the constructor and only read afterwards.
 */
using System.Text;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.Cloning.Data;
using Prisarix.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.BasicData;
#nullable enable
namespace Eldeza.ModelsRepository.Cloning.Implementation;
/// <summary>
/// DebuggerStepThrough tells the debugger not to stop inside these wrapper bodies when stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCloner : ICloner
{
    /// <summary>
    /// The cloner that does the real work; every public method forwards its arguments to it
    /// unchanged, including out parameters.
    /// </summary>
    private readonly ICloner                 __item0;
    /// <summary>
    /// Receives every entry, result and failure message from all methods.
    /// </summary>
    private readonly ILogger   _logger;
    internal CallLoggerForCloner
        (
            ICloner     __value,
            ILogger        logger
        )
    {
         // Both dependencies are checked before either field is assigned, because no method below
         // tests them for null again.
         Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
         Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
        _logger               = logger;
        __item0                 = __value;
    }

     public
         ICloneMap
         CloneToModel<TObject>
         (
             ICloningRepositoryAccess  destinationRepositoryConnection,
             IReadWriteRepositoryRootObject destinationModel,
             ConstantList<TObject>         sourceObjects
         )
          where TObject : class,IReadOnlyRepositoryObject
     {
         // The logged name is a fixed string, so entries read the same whatever concrete type the
         // inner cloner has. Both CloneToModel overloads log this same name, so the log tells them
         // apart only by their argument text.
         string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.Cloner.CloneToModel";
         StringBuilder   Arguments  = new StringBuilder();
         // Interpolation turns each argument into text through its ToString, and a null argument
         // gives an empty value. The whole text is built before the Debug call, whether or not
         // that level is written.
         Arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection = {destinationRepositoryConnection} ");
         Arguments.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationModel = {destinationModel} ");
         // The label keeps the literal TObject rather than the actual type argument, unlike
         // RestoreOrCloneModel and CloneModel, which insert typeof(TModel).
         Arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TObject> sourceObjects = {sourceObjects} ");
         _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
         // Started only after the entry message, so the logged time covers the inner call alone
         // and not the argument formatting.
         Stopwatch   Sw = Stopwatch.StartNew();
         try
         {
            ICloneMap   _ReturnValue = __item0.CloneToModel<TObject>(destinationRepositoryConnection,destinationModel,sourceObjects);
            // Stopped before the result is logged so the logging itself is not timed;
            // ElapsedMilliseconds truncates, so a 0.7 ms call logs as 0.
            Sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",MethodName,_ReturnValue,Sw.ElapsedMilliseconds);
            return _ReturnValue;
        }
         catch (Exception  _Exception)
         {
             // No elapsed time is logged on failure. The bare throw rethrows the same exception
             // object with its stack trace kept, so callers can catch the inner cloner's exception
             // types as before.
             _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
             throw;
        }
     }

     public
        ICloneMap
         CloneToModel<TObject>
         (
             ICloningRepositoryAccess   destinationRepositoryConnection,
             IReadWriteRepositoryRootObject    destinationModel,
             ConstantList<TObject>          sourceObjects,
             ConstantList<InstanceValuesToClone>   additionalSourceInstanceValuesToClone
         )
         where TObject : class,IReadOnlyRepositoryObject
     {
         string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.Cloner.CloneToModel";
         StringBuilder   Arguments  = new StringBuilder();
         Arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection = {destinationRepositoryConnection} ");
         Arguments.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationModel = {destinationModel} ");
         Arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TObject> sourceObjects = {sourceObjects} ");
         // Only this overload appends a fourth argument, which is what tells the two CloneToModel
         // entries apart in the log.
         Arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.Cloning.InstanceValuesToClone> additionalSourceInstanceValuesToClone = {additionalSourceInstanceValuesToClone} ");
         _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
         Stopwatch   Sw = Stopwatch.StartNew();
         try
         {
             ICloneMap   _ReturnValue = __item0.CloneToModel<TObject>(destinationRepositoryConnection,destinationModel,sourceObjects,additionalSourceInstanceValuesToClone);
            Sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",MethodName,_ReturnValue,Sw.ElapsedMilliseconds);
            return _ReturnValue;
        }
         catch (Exception  _Exception)
         {
             _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
             throw;
        }
     }

     public
         ICloneMap
         RestoreOrCloneModel<TModel>
         (
             ICloningRepositoryAccess  destinationRepositoryConnection,
             TModel                 sourceModel,
             bool                      forceGeneratingNewId,
             CloningParameters     cloningParameters
         )
         where TModel : class,IReadOnlyRepositoryRootObject
     {
         string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.Cloner.RestoreOrCloneModel";
         StringBuilder   Arguments  = new StringBuilder();
         Arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection = {destinationRepositoryConnection} ");
         // typeof(TModel) gives the closed type argument at run time, so the log shows the
         // concrete model type the caller used rather than the parameter name.
         Arguments.Append($"{typeof(TModel)} sourceModel = {sourceModel} ");
         // Logged as True or False and passed on as is; what it changes is decided by the inner
         // cloner.
         Arguments.Append($"bool forceGeneratingNewId = {forceGeneratingNewId} ");
         Arguments.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
         _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
         Stopwatch   Sw = Stopwatch.StartNew();
         try
         {
            ICloneMap   _ReturnValue = __item0.RestoreOrCloneModel<TModel>(destinationRepositoryConnection,sourceModel,forceGeneratingNewId,cloningParameters);
            Sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",MethodName,_ReturnValue,Sw.ElapsedMilliseconds);
            return _ReturnValue;
        }
         catch (Exception  _Exception)
         {
             _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
             throw;
        }
     }

     public
         ICloneMap
         CloneModel<TModel>
         (
             ICloningRepositoryAccess destinationRepositoryConnection,
             TModel                sourceModel,
             CloningParameters     cloningParameters
         ) where TModel : class,IReadOnlyRepositoryRootObject
     {
         string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.Cloner.CloneModel";
         StringBuilder   Arguments  = new StringBuilder();
         Arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection = {destinationRepositoryConnection} ");
         Arguments.Append($"{typeof(TModel)} sourceModel = {sourceModel} ");
         Arguments.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
         _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
         Stopwatch   Sw = Stopwatch.StartNew();
         try
         {
            ICloneMap   _ReturnValue = __item0.CloneModel<TModel>(destinationRepositoryConnection,sourceModel,cloningParameters);
            Sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",MethodName,_ReturnValue,Sw.ElapsedMilliseconds);
            return _ReturnValue;
        }
         catch (Exception  _Exception)
         {
             _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
             throw;
        }
     }

     public
         bool
         TryTranslateModel<TModel>
         (
             ICloningRepositoryAccess            destinationRepositoryConnection,
             TModel                           sourceModel,
             [MaybeNullWhen(false)]out TModel  translatedModel
         )
         where TModel : class,IReadOnlyRepositoryRootObject
     {
         string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.Cloner.TryTranslateModel";
         StringBuilder   Arguments  = new StringBuilder();
         Arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess destinationRepositoryConnection = {destinationRepositoryConnection} ");
         Arguments.Append($"{typeof(TModel)} sourceModel = {sourceModel} ");
         _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
         Stopwatch   Sw = Stopwatch.StartNew();
         try
         {
             // The inner call fills the out argument directly, and the log records only the bool
             // result, never translatedModel. If the inner call throws, translatedModel is never
             // assigned, which the compiler allows because the method then exits through the
             // rethrow.
             bool   _ReturnValue = __item0.TryTranslateModel<TModel>(destinationRepositoryConnection,sourceModel,out translatedModel);
            Sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",MethodName,_ReturnValue,Sw.ElapsedMilliseconds);
            return _ReturnValue;
        }
         catch (Exception  _Exception)
         {
             _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
             throw;
        }
     }

     public
         bool
         TryGetTranslatedObject
         (
             ICloningRepositoryReadAccess              destinationRepositoryConnection,
             IReadOnlyRepositoryObject                  sourceObject,
             [MaybeNullWhen(false)]out IReadOnlyRepositoryObject   translatedObject
         )
     {
         string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.Cloner.TryGetTranslatedObject";
         StringBuilder   Arguments  = new StringBuilder();
         Arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryReadAccess destinationRepositoryConnection = {destinationRepositoryConnection} ");
         Arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
         _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
         Stopwatch   Sw = Stopwatch.StartNew();
         try
         {
             // Same pass-through as TryTranslateModel but non-generic: source and result are typed
             // only as IReadOnlyRepositoryObject, and the connection needs only read access.
             bool   _ReturnValue = __item0.TryGetTranslatedObject(destinationRepositoryConnection,sourceObject,out translatedObject);
            Sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",MethodName,_ReturnValue,Sw.ElapsedMilliseconds);
            return _ReturnValue;
        }
         catch (Exception  _Exception)
         {
             _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
             throw;
        }
     }

}
