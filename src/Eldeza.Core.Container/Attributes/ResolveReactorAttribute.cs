/*
 * Declares a class attribute that stores the lifetime tag a resolve reactor belongs to.
 */
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
    public sealed class ResolveReactorAttribute : System.Attribute
    {
        public ResolveReactorAttribute(System.Type lifetimeTag)
        {
            // Only null is rejected here; the tag type is not checked against any interface.
            ThrowIf.Argument.IsNull(lifetimeTag, nameof(lifetimeTag));
            LifetimeTag = lifetimeTag;
        }

        public System.Type LifetimeTag { get; }
    }
}
