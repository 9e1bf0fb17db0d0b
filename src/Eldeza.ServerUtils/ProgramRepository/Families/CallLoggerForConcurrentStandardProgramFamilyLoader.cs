/*
 * A logging proxy for a repository loader that records each LoadData call and each RepositoryName
 * read. Both follow one pattern: log the arguments at debug level, time the forwarded call with a
 * stopwatch, and log the result with the elapsed milliseconds. On an exception they log a warning
 * and rethrow it unchanged. Entries use the member names of the wrapped
 * ConcurrentStandardProgramFamilyLoader.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentStandardProgramFamilyLoader : IConcurrentRepositoryLoader
{
    private readonly IConcurrentRepositoryLoader _loader;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentStandardProgramFamilyLoader(IConcurrentRepositoryLoader __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _loader = __value;
    }

    public LoadedData LoadData(string repositoryPath)
    {
        const string methodName =
            "Eldeza.ServerUtils.ProgramRepository.Families.ConcurrentStandardProgramFamilyLoader.LoadData";
        var arguments = new StringBuilder();
        // A null path interpolates as empty text, so the entry reads "repositoryPath = " while the
        // null still reaches the loader.
        arguments.Append($"string repositoryPath = {repositoryPath} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _loader.LoadData(repositoryPath);
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public string RepositoryName
    {
        get
        {
            const string methodName =
                "Eldeza.ServerUtils.ProgramRepository.Families.ConcurrentStandardProgramFamilyLoader.get_RepositoryName";
            var arguments = new StringBuilder();
            // Even a property read is logged and timed, so each read produces two debug entries.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _loader.RepositoryName;
                stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                    stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
