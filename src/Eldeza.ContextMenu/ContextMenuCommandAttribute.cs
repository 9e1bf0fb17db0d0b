/*
 * Marks a command executor class for registration, naming the descriptor type that supplies its
 * menu data and the lifetime tag it is registered under. The constructor rejects null arguments.
 * It throws InvalidOperationException for a tag type not assignable to ILifetimeTag, and for a
 * descriptor type that implements no closed IContextMenuCommandDescriptor<>.
 */
using System;
using System.Linq;
using Eldeza.Container;
using Prisarix.Common.Guard;

namespace Eldeza.ContextMenu;

[MeansNoConcurrentPrefixValidate]
public sealed class ContextMenuCommandAttribute : Attribute
{
    public ContextMenuCommandAttribute(Type descriptorType, Type lifetimeTag)
    {
        Guard.ThrowIf.Argument.IsNull(descriptorType, nameof(descriptorType));
        Guard.ThrowIf.Argument.IsNull(lifetimeTag, nameof(lifetimeTag));

        if(!typeof(ILifetimeTag).IsAssignableFrom(lifetimeTag))
            throw new InvalidOperationException($"Lifetime tag must be assignable from {typeof(ILifetimeTag)}");

        if (!descriptorType.GetInterfaces().Any(i=>i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IContextMenuCommandDescriptor<>)))
            throw new InvalidOperationException($"DescriptorType({descriptorType}) must be inherited from {typeof(IContextMenuCommandDescriptor<>)}");

        DescriptorType = descriptorType;
        LifetimeTag = lifetimeTag;

    }

    internal Type LifetimeTag { get; }
    internal Type DescriptorType { get; }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class MeansNoConcurrentPrefixValidateAttribute : Attribute
{
}
