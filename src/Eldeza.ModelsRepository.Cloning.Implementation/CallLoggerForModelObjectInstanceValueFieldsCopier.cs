/*
 * Wraps an IModelObjectInstanceValueFieldsCopier so that both CopyInstanceValueFields overloads
 * are logged around the call to the wrapped copier. Each overload writes its argument text at
 * Debug, times the copy, and logs the elapsed milliseconds at Debug on return. On an exception it
 * logs the exception at Warning and rethrows it. The two overloads log the same method name, so
 * their entries differ only in which arguments appear.
 */
using System.Text;
using System.Diagnostics;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Utils;
using Prisarix.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Objects;

#nullable enable
namespace Eldeza.ModelsRepository.Cloning.Implementation;
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForModelObjectInstanceValueFieldsCopier : IModelObjectInstanceValueFieldsCopier
{
    /// <summary>
    /// Performs the actual copying; each overload forwards to the matching overload on it with the
    /// same arguments.
    /// </summary>
    private readonly IModelObjectInstanceValueFieldsCopier                 __item0;
    private readonly ILogger   _logger;
    internal CallLoggerForModelObjectInstanceValueFieldsCopier
        (
            IModelObjectInstanceValueFieldsCopier     __value,
            ILogger        logger
        )
    {
         // Checked before assignment, since neither overload tests the fields again.
         Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
         Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
        _logger               = logger;
        __item0                 = __value;
    }

	public
        void
        CopyInstanceValueFields
        (
            IReadOnlyRepositoryObjectReflection       source,
            ReadOnlyList<InstanceValue>    sourceInstanceValues,
            ReadOnlyList<InstanceFieldId>  sourceOpenedFields,
            IRepositoryObjectReflection               destination,
            ICloningSession              cloningSession
        )
    {
        string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.ModelObjectInstanceValueFieldsCopier.CopyInstanceValueFields";
        StringBuilder   Arguments  = new StringBuilder();
        Arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObjectReflection source = {source} ");
        // The two ReadOnlyList arguments are not interpolated but written as fixed text, so their
        // contents never appear in the log and the lists are only passed on to the inner copier.
        Arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.InstanceValue> sourceInstanceValues = RefLike type without ToString() method ");
        Arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.InstanceFieldId> sourceOpenedFields = RefLike type without ToString() method ");
        Arguments.Append($"Eldeza.ModelsRepository.Objects.IRepositoryObjectReflection destination = {destination} ");
        Arguments.Append($"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
        _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
        // Timing begins after the entry message, so formatting cost is outside the logged
        // milliseconds.
        Stopwatch   Sw = Stopwatch.StartNew();
        try
        {
            // All five arguments reach the inner copier in the order received; there is no return
            // value, so the exit line carries only the time.
            __item0.CopyInstanceValueFields(source,sourceInstanceValues,sourceOpenedFields,destination,cloningSession);
            Sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms",MethodName,Sw.ElapsedMilliseconds);
        }
        catch (Exception  _Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
            throw;
        }
    }

	/// <summary>
	/// This overload takes no instance value or opened field lists; which values it copies is left
	/// entirely to the inner copier.
	/// </summary>
	public
        void
        CopyInstanceValueFields(
            IReadOnlyRepositoryObjectReflection   source,
            IRepositoryObjectReflection           destination,
            ICloningSession          cloningSession
        )
    {
        string      MethodName = "Eldeza.ModelsRepository.Cloning.Implementation.ModelObjectInstanceValueFieldsCopier.CopyInstanceValueFields";
        StringBuilder   Arguments  = new StringBuilder();
        Arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObjectReflection source = {source} ");
        Arguments.Append($"Eldeza.ModelsRepository.Objects.IRepositoryObjectReflection destination = {destination} ");
        Arguments.Append($"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
        _logger.Debug("{MethodName} is called {Arguments}",MethodName,Arguments.ToString());
        Stopwatch   Sw = Stopwatch.StartNew();
        try
        {
            __item0.CopyInstanceValueFields(source,destination,cloningSession);
            Sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms",MethodName,Sw.ElapsedMilliseconds);
        }
        catch (Exception  _Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",MethodName,_Exception);
            throw;
        }
    }

}
