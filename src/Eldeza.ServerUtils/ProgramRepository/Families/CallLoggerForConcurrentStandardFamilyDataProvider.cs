/*
 * A logging proxy for an object that serves both standard family data and program families. The
 * constructor casts one wrapped object to four interfaces, so construction throws
 * InvalidCastException unless that object implements all of them. Each call shown here logs its
 * arguments at debug level and times the forwarded call. On success it logs the result, or just
 * the elapsed milliseconds; on failure it logs a warning and rethrows. Log entries carry the
 * method names of the wrapped ConcurrentStandardFamilyDataProvider.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentStandardFamilyDataProvider : IConcurrentStandardFamilyDataProvider,
    IConcurrentProgramFamilyProvider, IConcurrentReadWriteStandardFamilyDataProvider,
    IConcurrentReadWriteProgramFamilyProvider
{
    private readonly IConcurrentProgramFamilyProvider _programFamilyProvider;
    private readonly IConcurrentReadWriteProgramFamilyProvider _readWriteProgramFamilyProvider;
    private readonly IConcurrentReadWriteStandardFamilyDataProvider _readWriteStandardFamilyDataProvider;
    private readonly IConcurrentStandardFamilyDataProvider _standardFamilyDataProvider;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentStandardFamilyDataProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        // Every field holds the same object, each under a different interface type.
        _programFamilyProvider = (IConcurrentProgramFamilyProvider)__value;
        _readWriteProgramFamilyProvider = (IConcurrentReadWriteProgramFamilyProvider)__value;
        _readWriteStandardFamilyDataProvider = (IConcurrentReadWriteStandardFamilyDataProvider)__value;
        _standardFamilyDataProvider = (IConcurrentStandardFamilyDataProvider)__value;
    }

    public ConstantList<ProgramFamilyData> GetFamilies()
    {
        const string methodName =
            "Eldeza.ServerUtils.ProgramRepository.Families.ConcurrentStandardFamilyDataProvider.GetFamilies";
        // GetFamilies takes no arguments, so the empty builder logs an empty arguments value.
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _programFamilyProvider.GetFamilies();
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrowing with a bare throw keeps the original stack trace; the stopwatch is left
            // running and its time is not reported.
            throw;
        }
    }

    public void AddRange(ConstantList<ProgramFamilyData> additionalData)
    {
        const string methodName =
            "Eldeza.ServerUtils.ProgramRepository.Families.ConcurrentStandardFamilyDataProvider.AddRange";
        var arguments = new StringBuilder();
        // The list is rendered through its ToString, so the log shows whatever text ConstantList
        // produces for it.
        arguments.Append(
            $"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ServerUtils.ProgramRepository.Families.ProgramFamilyData> additionalData = {additionalData} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            _readWriteProgramFamilyProvider.AddRange(additionalData);
            stopwatch.Stop();
            // AddRange returns nothing, so the success entry leaves out the return value
            // placeholder.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
