using System;
using Autofac.Core.Resolving.Pipeline;

namespace Eldeza.Interceptors.Wrappers
{
    /// <summary>
    ///     Оборачивает созданный контейнером экземпляр в прокси-класс перехватчика, если такой прокси для
    ///     его типа есть
    /// </summary>
    public abstract class InterceptorWrapperBase
    {
        /// <summary>
        ///     Возвращает прокси вокруг экземпляра или null, если для этого типа прокси нет
        /// </summary>
        public abstract object? TryWrap(Type instanceType, object instance, ResolveRequestContext context);
    }
}
