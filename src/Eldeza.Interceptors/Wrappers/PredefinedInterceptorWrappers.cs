using System.Collections.Generic;

namespace Eldeza.Interceptors.Wrappers
{
    /// <summary>
    ///     Обёртки, которые контейнер применяет к созданным экземплярам: сначала основные (защита от
    ///     освобождения во время вызова), затем, если включено, логирование вызовов
    /// </summary>
    public static class PredefinedInterceptorWrappers
    {
        public static IReadOnlyList<InterceptorWrapperBase> OrderedCoreWrappers { get; } = new InterceptorWrapperBase[]
        {
            new ProxyClassInterceptorWrapper("GuardFromConcurrentDisposeFor")
        };

        public static InterceptorWrapperBase CallLoggerWrapperInstance { get; } = new ProxyClassInterceptorWrapper("CallLoggerFor");
    }
}
