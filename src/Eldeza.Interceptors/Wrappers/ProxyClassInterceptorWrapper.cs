/*
 * Finds the generated proxy constructor for an instance's type, caches it, and invokes it on each
 * instance. The search runs once per type, and a type with no fitting proxy is cached as null, so
 * later calls return null at once.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Core.Resolving.Pipeline;
using Prisarix.Common.Logging;

namespace Eldeza.Interceptors.Wrappers
{
    /// <summary>
    ///     Ищет сгенерированный прокси-класс с именем «префикс + имя типа» в пространстве имён и сборке
    ///     типа экземпляра, помеченный <see cref="InterceptorProxyClassAttribute" />, и создаёт его вокруг
    ///     экземпляра. Конструктор прокси принимает экземпляр и, у логирующих прокси, журнал, который
    ///     берётся из контейнера
    /// </summary>
    public sealed class ProxyClassInterceptorWrapper : InterceptorWrapperBase
    {
        private readonly string _proxyNamePrefix;
        /// <summary>
        /// Null values are kept on purpose, so a type with no proxy is not searched again. Under
        /// contention, GetOrAdd may run FindConstructor more than once for a type, but only one
        /// result is kept.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ConstructorInfo?> _constructors = new();

        public ProxyClassInterceptorWrapper(string proxyNamePrefix)
        {
            Guard.ThrowIf.Argument.IsNull(proxyNamePrefix, nameof(proxyNamePrefix));
            _proxyNamePrefix = proxyNamePrefix;
        }

        public override object? TryWrap(Type instanceType, object instance, ResolveRequestContext context)
        {
            Guard.ThrowIf.Argument.IsNull(instanceType, nameof(instanceType));
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            var constructor = _constructors.GetOrAdd(instanceType, FindConstructor);
            if (constructor is null)
            {
                return null;
            }

            var parameters = constructor.GetParameters();
            // The cached constructor takes either one parameter or two, so one parameter means the
            // instance alone, and two means the instance and an ILogger resolved from the current
            // request.
            var arguments = parameters.Length == 1
                ? new[] { instance }
                : new[] { instance, context.Resolve<ILogger>() };
            return constructor.Invoke(arguments);
        }

        private ConstructorInfo? FindConstructor(Type instanceType)
        {
            // Generic types are never wrapped; null is cached for them.
            if (instanceType.IsGenericType)
            {
                return null;
            }

            // An instance type `Shop.Orders` with prefix `CallLoggerFor` gives
            // `Shop.CallLoggerForOrders`, searched only in the instance type's assembly.
            var proxyName = $"{instanceType.Namespace}.{_proxyNamePrefix}{instanceType.Name}";
            var proxyType = instanceType.Assembly.GetType(proxyName, throwOnError: false);
            if (proxyType is null || !proxyType.IsDefined(typeof(InterceptorProxyClassAttribute), false))
            {
                return null;
            }

            return proxyType
                .GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(c =>
                {
                    var parameters = c.GetParameters();
                    // The first parameter must accept the instance, such as its interface or
                    // object, and a second parameter must be exactly ILogger; the first match
                    // wins.
                    return parameters.Length is 1 or 2
                           && parameters[0].ParameterType.IsAssignableFrom(instanceType)
                           && (parameters.Length == 1 || parameters[1].ParameterType == typeof(ILogger));
                });
        }
    }
}
