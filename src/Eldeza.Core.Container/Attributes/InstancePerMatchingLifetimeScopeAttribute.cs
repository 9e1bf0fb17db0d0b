/*
 * Declares a class attribute that carries a lifetime tag type. The tag is checked when the
 * attribute is constructed, so only types that can be assigned to ILifetimeTag are kept.
 */
using Eldeza.Container;
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
    public sealed class InstancePerMatchingLifetimeScopeAttribute : System.Attribute
    {
        public InstancePerMatchingLifetimeScopeAttribute(System.Type lifetimeTag)
        {
            ThrowIf.Argument.IsNull(lifetimeTag, nameof(lifetimeTag));

            // A null tag is rejected by the guard first. A non-tag type raises
            // InvalidOperationException when the attribute is instantiated through reflection.
            if (typeof(ILifetimeTag).IsAssignableFrom(lifetimeTag) == false)
                throw new System.InvalidOperationException($"Lifetime tag '{lifetimeTag}' must be assignable from {typeof(ILifetimeTag)}");

            LifetimeTag = lifetimeTag;
        }

        public System.Type LifetimeTag { get; }
    }
}
