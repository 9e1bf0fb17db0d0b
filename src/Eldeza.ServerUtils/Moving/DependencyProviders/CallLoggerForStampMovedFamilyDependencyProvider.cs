/*
 * Logging proxy for a moved-family dependency provider. Each call to GetMovedFamilyDependencies or
 * to the FamilyType getter goes to the wrapped provider. A debug entry lists the arguments before
 * the call, and another gives the result and elapsed milliseconds after it. Exceptions are logged
 * as warnings and rethrown, so the proxy changes no results.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

/// <summary>
/// The debugger steps over these members instead of into them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForStampMovedFamilyDependencyProvider : ISpecificMovedFamilyDependencyProvider
{
    private readonly ISpecificMovedFamilyDependencyProvider _value;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments must be non-null; the guards throw before any field is set.
    /// </summary>
    internal CallLoggerForStampMovedFamilyDependencyProvider(
        ISpecificMovedFamilyDependencyProvider value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _value = value;
    }

    /// <inheritdoc/>
    public MovedObjectWithDependencies GetMovedFamilyDependencies(
        IReadOnlyPredefinedFamily family,
        ConstantList<ProductInstanceOrFamilyId> movedObjects,
        IRepositoryReadAccess connection)
    {
        // The logged name is a fixed string naming the wrapped provider's method, so it does not
        // follow a rename.
        var memberInfo = new
        {
            MethodName = "Eldeza.ServerUtils.Moving.DependencyProviders.StampMovedFamilyDependencyProvider.GetMovedFamilyDependencies"
        };

        StringBuilder arguments = new();
        arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");
        // ConstantList is printed through its ToString, which decides whether the moved ids appear
        // in the entry.
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> movedObjects = {movedObjects} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        _logger.Debug("{MethodName} is called {Arguments}", memberInfo.MethodName, arguments.ToString());
        Stopwatch sw;
        // Timing starts after the entry is written, so formatting the arguments is not counted.
        sw = Stopwatch.StartNew();
        try
        {
            MovedObjectWithDependencies result = _value.GetMovedFamilyDependencies(
                family,
                movedObjects,
                connection);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberInfo.MethodName, result, sw.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            // The failure is logged without timing and rethrown with the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", memberInfo.MethodName, ex);
            throw;
        }
    }

    /// <inheritdoc/>
    public Type FamilyType
    {
        get
        {
            var memberInfo = new
            {
                MethodName = "Eldeza.ServerUtils.Moving.DependencyProviders.StampMovedFamilyDependencyProvider.get_FamilyType"
            };

            // The getter has no parameters, so the arguments text is empty.
            StringBuilder arguments = new();
            _logger.Debug("{MethodName} is called {Arguments}", memberInfo.MethodName, arguments.ToString());
            Stopwatch sw;
            sw = Stopwatch.StartNew();
            try
            {
                // Reads the wrapped provider's property on every access; nothing is cached here.
                Type result = _value.FamilyType;
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberInfo.MethodName, result, sw.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", memberInfo.MethodName, ex);
                throw;
            }
        }
    }
}
