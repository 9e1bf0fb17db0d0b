namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForStampPartFullResetStrategyExecutor: IFamilyPropertiesResetStrategyExecutor<global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp>
    {
            private readonly IFamilyPropertiesResetStrategyExecutor<global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp> __item0;
            private readonly global::Prisarix.Common.Logging.ILogger _logger;
            internal CallLoggerForStampPartFullResetStrategyExecutor(IFamilyPropertiesResetStrategyExecutor<global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp> __value, global::Prisarix.Common.Logging.ILogger logger)
            {
                global::Prisarix.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
                global::Prisarix.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                _logger = logger;

                __item0 = __value;
            }
            public void ResetProperties(global::Eldeza.ModelsRepository.PredefinedFamilies.PredefinedFamily<global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp> family)
            {
                var __MethodName = "Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset.StampPartFullResetStrategyExecutor.ResetProperties";
                var __MethodArguments = new global::System.Text.StringBuilder();

                __MethodArguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.PredefinedFamily<Eldeza.ModelsRepository.BasicData.Documentation.IStamp> family = {family} ");
                _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __MethodArguments.ToString());

                var __timer = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item0.ResetProperties(family);

                    __timer.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __timer.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __MethodName, ex);
                    throw;
                }
            }
            public global::System.Type ResetStrategyType
            {
                get
                {
                    var __MethodName = "Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset.StampPartFullResetStrategyExecutor.get_ResetStrategyType";
                    var __MethodArguments = new global::System.Text.StringBuilder();

                    
                    _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __MethodArguments.ToString());

                    var __timer = global::System.Diagnostics.Stopwatch.StartNew();
                    try
                    {
                        var __result = __item0.ResetStrategyType;

                        __timer.Stop();
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __timer.ElapsedMilliseconds);
                        return __result;
                    }
                    catch (global::System.Exception ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", __MethodName, ex);
                        throw;
                    }
                }
            }
    }
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForStampPartPositionResetStrategyExecutor: IFamilyPropertiesResetStrategyExecutor<global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp>
    {
            private readonly IFamilyPropertiesResetStrategyExecutor<global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp> __item0;
            private readonly global::Prisarix.Common.Logging.ILogger _logger;
            internal CallLoggerForStampPartPositionResetStrategyExecutor(IFamilyPropertiesResetStrategyExecutor<global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp> __value, global::Prisarix.Common.Logging.ILogger logger)
            {
                global::Prisarix.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
                global::Prisarix.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                _logger = logger;

                __item0 = __value;
            }
            public void ResetProperties(global::Eldeza.ModelsRepository.PredefinedFamilies.PredefinedFamily<global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp> family)
            {
                var __MethodName = "Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset.StampPartPositionResetStrategyExecutor.ResetProperties";
                var __MethodArguments = new global::System.Text.StringBuilder();

                __MethodArguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.PredefinedFamily<Eldeza.ModelsRepository.BasicData.Documentation.IStamp> family = {family} ");
                _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __MethodArguments.ToString());

                var __timer = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item0.ResetProperties(family);

                    __timer.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __timer.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __MethodName, ex);
                    throw;
                }
            }
            public global::System.Type ResetStrategyType
            {
                get
                {
                    var __MethodName = "Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset.StampPartPositionResetStrategyExecutor.get_ResetStrategyType";
                    var __MethodArguments = new global::System.Text.StringBuilder();

                    
                    _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __MethodArguments.ToString());

                    var __timer = global::System.Diagnostics.Stopwatch.StartNew();
                    try
                    {
                        var __result = __item0.ResetStrategyType;

                        __timer.Stop();
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __timer.ElapsedMilliseconds);
                        return __result;
                    }
                    catch (global::System.Exception ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", __MethodName, ex);
                        throw;
                    }
                }
            }
    }
}
