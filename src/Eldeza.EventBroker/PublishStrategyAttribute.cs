/*
 * Attribute placed on a class, not inherited by subclasses, that records a non-null marker
 * interface type for a publish strategy.
 */
namespace Eldeza.EventBroker
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PublishStrategyAttribute : Attribute
    {
        public PublishStrategyAttribute(Type markerInterface)
        {
            Guard.ThrowIf.Argument.IsNull(markerInterface);
            MarkerInterface = markerInterface;
        }

        public Type MarkerInterface { get; }
    }
}
