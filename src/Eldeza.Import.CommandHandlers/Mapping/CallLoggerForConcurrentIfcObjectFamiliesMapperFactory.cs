/*
 * Decorates a mapper factory so each Create call is logged: the arguments at Debug before the
 * call, then the result with elapsed milliseconds at Debug, or the exception at Warning before it
 * is rethrown unchanged. The wrapped factory and the logger are fixed at construction and shared
 * by all calls. The wrapper adds nothing beyond logging and timing, and it returns whatever the
 * wrapped factory returns.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.IfcMapping;
using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Utils;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers.Mapping;

/// <summary>
/// The debugger steps over this wrapper's code, so stepping into Create lands in the wrapped
/// factory.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcObjectFamiliesMapperFactory : IConcurrentIfcObjectFamiliesMapperFactory
{
    
    /// <summary>
    /// Создает экземпляр класса CallLoggerForConcurrentIfcObjectFamiliesMapperFactory.
    /// </summary>
    /// <param name="__value">Декорируемый интерфейс IConcurrentIfcObjectFamiliesMapperFactory.</param>
    /// <param name="logger">Логгер.</param>
    /// <exception cref="ArgumentNullException">__value == null или logger == null.</exception>
    internal CallLoggerForConcurrentIfcObjectFamiliesMapperFactory(IConcurrentIfcObjectFamiliesMapperFactory __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

/// <summary>
/// Создает карту соответсвия семейств и параметров объекта из Ifc модели.
/// </summary>
/// <param name="writeAccess">Доступ на модификацию.</param>
/// <param name="mappingProfile">Профиль маппинга.</param>
/// <param name="errorsCollector">Коллектор для ошибок.</param>
    public IIfcObjectFamiliesMapper Create(RepositoryWriteAccess writeAccess, IIfcMappingProfile? mappingProfile, IfcPropertiesImportMode propertiesImportMode, IErrorsCollector errorsCollector)
    {
        // The logged name is ConcurrentIfcObjectFamiliesMapperFactory.Create rather than this
        // class, so log entries read as calls to the factory itself.
        const string __method = "Eldeza.Import.CommandHandlers.Mapping.ConcurrentIfcObjectFamiliesMapperFactory.Create";
        var __builder = new StringBuilder();
        // Each argument is rendered through string interpolation, so a null mappingProfile shows
        // as empty text after the equals sign.
        __builder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
        __builder.Append($"Eldeza.IfcMapping.IIfcMappingProfile? mappingProfile = {mappingProfile} ");
        __builder.Append($"Eldeza.IfcMapping.IfcPropertiesImportMode propertiesImportMode = {propertiesImportMode} ");
        __builder.Append($"Eldeza.Utils.IErrorsCollector errorsCollector = {errorsCollector} ");
        _logger.Debug("{MethodName} is called {Arguments}", __method, __builder.ToString());
        // Timing starts after the argument log is written, so ElapsedTime covers only the wrapped
        // call.
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            var __result = __item0.Create(writeAccess, mappingProfile, propertiesImportMode, errorsCollector);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
            // A bare throw keeps the original stack trace; the failure is logged once here and
            // then left to the caller.
            throw;
        }
    }

#region InterceptorProxyClass
    private readonly IConcurrentIfcObjectFamiliesMapperFactory __item0;
    private readonly ILogger _logger;
#endregion InterceptorProxyClass
}
