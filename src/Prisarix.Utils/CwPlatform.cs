using System;
using System.Collections.Concurrent;

namespace Prisarix.Utils
{
    /// <summary>
    /// Реестр служб платформы: компоненты регистрируются по интерфейсу и запрашиваются по нему.
    /// </summary>
    public static class CwPlatform
    {
        /// <summary>
        /// Регистрирует службу; прежняя служба с тем же интерфейсом заменяется.
        /// </summary>
        public static void Register<T>(T service) where T : class
        {
            Guard.ThrowIf.Argument.IsNull(service, nameof(service));
            Services[typeof(T)] = service;
        }

        /// <summary>
        /// Снимает регистрацию службы.
        /// </summary>
        public static bool Unregister<T>() where T : class => Services.TryRemove(typeof(T), out _);

        /// <summary>
        /// Зарегистрирована ли служба.
        /// </summary>
        public static bool IsRegistered<T>() where T : class => Services.ContainsKey(typeof(T));

        /// <summary>
        /// Возвращает зарегистрированную службу; если её нет — исключение.
        /// </summary>
        public static T ResolveNotNull<T>() where T : class
        {
            if (Services.TryGetValue(typeof(T), out object? service))
            {
                return (T)service;
            }
            throw new InvalidOperationException($"Служба {typeof(T).FullName} не зарегистрирована.");
        }

        /// <summary>
        /// Зарегистрированные службы по интерфейсу
        /// </summary>
        private static readonly ConcurrentDictionary<Type, object> Services = new();
    }
}
