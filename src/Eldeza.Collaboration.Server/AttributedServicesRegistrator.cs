using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.Collaboration.Server
{
    /// <summary>
    ///     Регистрирует на сервере службы, помеченные атрибутами: одна на приложение
    ///     (<see cref="IApplicationLifetimeTag"/>) и новая на каждый запрос в жизненном цикле поставщика
    ///     данных (<see cref="IDataProviderLifetimeTag"/>: сериализаторы истории проекта). Обобщённые
    ///     типы построитель сервера не регистрирует
    /// </summary>
    [CustomRegistrator]
    internal sealed class AttributedServicesRegistrator : ICustomRegistrator<ILifetimeTag>
    {
        public IReadOnlyList<IRegistration<ILifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            var types = typesProvider.Types.AsEnumerable().Where(type => !type.IsGenericTypeDefinition).ToList();
            var singletons = types
                .Where(type => type.GetCustomAttribute<InstancePerMatchingLifetimeScopeAttribute>()?.LifetimeTag == typeof(IApplicationLifetimeTag))
                .Select(type => (IRegistration<ILifetimeTag>)new SingletonRegistration<IApplicationLifetimeTag>(type));
            var perRequest = types
                .Where(type => type.GetCustomAttribute<InstancePerRequestAttribute>()?.LifetimeTag == typeof(IDataProviderLifetimeTag))
                .Select(type => (IRegistration<ILifetimeTag>)new PerRequestRegistration<IDataProviderLifetimeTag>(type));

            return singletons.Concat(perRequest).ToList();
        }
    }
}
