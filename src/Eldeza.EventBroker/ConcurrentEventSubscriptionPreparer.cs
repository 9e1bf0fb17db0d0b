/*
 * Turns a component type into subscriber preparations. It finds each closed
 * IConcurrentEventSubscriber<,,,> interface that the type implements. For each one it closes the
 * private generic PrepareSubscriber over that interface's four type arguments through reflection
 * and invokes it. Each invocation asks the broker for a subscriber handle and wraps the broker and
 * the handle in a SubscriberPreparation, which later attaches the built instance. A new preparer
 * is created for each request.
 */
using System.Reflection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.EventBroker
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentEventSubscriptionPreparer : IConcurrentEventSubscriptionPreparer
    {
        private readonly IConcurrentEventBroker _eventBroker;

        /// <summary>
        /// The method is looked up once, when the type initializes. If the lookup returned null,
        /// the static initializer would throw, and the whole type would fail to load rather than
        /// failing later at Invoke.
        /// </summary>
        private static readonly MethodInfo PrepareSubscriberMethodInfo =
            typeof(ConcurrentEventSubscriptionPreparer)
                .GetMethod(nameof(PrepareSubscriber), BindingFlags.Instance | BindingFlags.NonPublic) ??
            throw new NullReferenceException(nameof(PrepareSubscriberMethodInfo));

        public ConcurrentEventSubscriptionPreparer(IConcurrentEventBroker eventBroker)
        {
            Guard.ThrowIf.Argument.IsNull(eventBroker);
            _eventBroker = eventBroker;
        }

        public IReadOnlyList<ISubscriberPreparation> Prepare(Type componentType)
        {
            Guard.ThrowIf.Argument.IsNull(componentType);

            var subscriberPreparations = new List<ISubscriberPreparation>();
            // A type that implements the interface twice with different type arguments yields two
            // preparations; a type that implements it with none yields an empty list.
            foreach (var subscriberInterface in GetSubscriberInterfaces(componentType))
            {
                var subscriberMethod = MakeSubscriberMethod(subscriberInterface, PrepareSubscriberMethodInfo);
                // The method is invoked on this instance, so the closed method uses this
                // instance's broker. The result comes back as object and is cast to
                // ISubscriberPreparation.
                var invokeResult = subscriberMethod.Invoke(this, Array.Empty<object>());
                Guard.ThrowIf.Variable.IsNull(invokeResult);
                subscriberPreparations.Add((ISubscriberPreparation) invokeResult);
            }

            return subscriberPreparations;
        }

        private ISubscriberPreparation PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy,
            TRaiseExecutorStrategy>()
            where TEventArgs : EventArgs
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
        {
            var subscriberHandle = _eventBroker
                .PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
            return new SubscriberPreparation<TEventTopic, TEventArgs, TPublishStrategy,
                TRaiseExecutorStrategy>(_eventBroker, subscriberHandle);
        }

        /// <summary>
        /// Keeps only generic interfaces whose open definition is the four-parameter subscriber
        /// interface. For example, IConcurrentEventSubscriber&lt;A,B,C,D&gt; matches, while
        /// IEnumerable&lt;T&gt; does not.
        /// </summary>
        private static IReadOnlyList<Type> GetSubscriberInterfaces(Type type)
        {
            return type.GetInterfaces().Where(i =>
                    i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IConcurrentEventSubscriber<,,,>))
                .ToList();
        }

        private static MethodInfo MakeSubscriberMethod(Type subscriberInterface, MethodInfo methodInfo)
        {
            var genericArguments = subscriberInterface.GetGenericArguments();
            // Every closed form of the four-parameter definition has exactly four arguments, so
            // this check only fails if some other interface is passed in.
            if (genericArguments.Length != 4)
            {
                throw new Exception("Invalid subscriber's interface declaration!");
            }

            var eventTopicType = genericArguments[0];
            var eventArgsType = genericArguments[1];
            var publishStrategyType = genericArguments[2];
            var raiseExecutorStrategyType = genericArguments[3];
            // MakeGenericMethod checks the arguments against PrepareSubscriber's constraints. It
            // throws ArgumentException if one fails, for example when the second argument does not
            // derive from EventArgs.
            return methodInfo.MakeGenericMethod(eventTopicType, eventArgsType, publishStrategyType,
                raiseExecutorStrategyType);
        }
    }
}
