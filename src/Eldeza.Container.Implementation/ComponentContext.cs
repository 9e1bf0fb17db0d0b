/*
 * Wraps an Autofac component context behind the Eldeza IComponentContext interface, delegating
 * equality, hash code and text to the wrapped context.
 */
using Autofac;
using System;

namespace Eldeza.Container.Implementation
{
    internal sealed class ComponentContext : IComponentContext, IEquatable<ComponentContext>
    {
        private readonly Autofac.IComponentContext _componentContext;

        internal ComponentContext(Autofac.IComponentContext componentContext)
        {
            Guard.ThrowIf.Argument.IsNull(componentContext, nameof(componentContext));
            _componentContext = componentContext;
        }

        public bool Equals(ComponentContext other)
        {
            // Two wrappers are equal when their Autofac contexts are equal, even if the wrappers
            // are different objects.
            return other != null && _componentContext.Equals(other._componentContext);
        }

        public override bool Equals(object obj)
        {
            // Reference check as a shortcut; a null obj falls through to the type test and yields
            // false.
            if (this == obj)
                return true;

            return obj is ComponentContext other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _componentContext.GetHashCode();
        }

        public override string ToString()
        {
            return _componentContext.ToString();
        }
    }
}
