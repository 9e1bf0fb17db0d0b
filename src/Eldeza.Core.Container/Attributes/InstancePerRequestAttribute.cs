/*
 * Declares a class attribute holding a lifetime tag type. Its constructor rejects null and any
 * type that cannot be assigned to ILifetimeTag.
 */
using Eldeza.Container;
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
    public sealed class InstancePerRequestAttribute : System.Attribute
    {
        public InstancePerRequestAttribute(System.Type lifetimeTag)
        {
            ThrowIf.Argument.IsNull(lifetimeTag, nameof(lifetimeTag));

            // The check happens when reflection instantiates the attribute, not at compile time,
            // so a wrong tag type surfaces at runtime.
            if (typeof(ILifetimeTag).IsAssignableFrom(lifetimeTag) == false)
                throw new System.InvalidOperationException($"Lifetime tag must be assignable from {typeof(ILifetimeTag)}");

            LifetimeTag = lifetimeTag;
        }

        public System.Type LifetimeTag { get; }
    }
}
