/*
 * Records one component type, and the builder settings chained onto it, for validation without
 * creating anything. The constructor turns each parameter of the type's public instance
 * constructors into a Dependency. Only the as-implemented-interfaces and single-instance flags are
 * stored; the other builder methods return the same object unchanged, so call chains keep working.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.Container;
using Eldeza.Core.Container.RegistrationValidation;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.Core.Container.Implementation.RegistrationValidation
{
    internal sealed class RegistrationInfo: IRegistrationBuilder, IRegistrationInfo
    {
        public RegistrationInfo(Type componentType)
        {
            Guard.ThrowIf.Argument.IsNull(componentType, nameof(componentType));
            ComponentType = componentType;
            // Dependencies are fixed here, at construction; later builder calls never change them.
            Dependencies = ComponentType.GetParametersFromAllConstructors(BindingFlags.Public | BindingFlags.Instance)
                .Select(GetParameterType)
                .ToList();
        }

        public Type ComponentType { get; }

        public bool IsAsImplementedInterfaces { get; private set; }

        public bool IsSingleInstance { get; private set; }

        IRegistrationBuilder IRegistrationBuilder.AsImplementedInterfaces()
        {
            IsAsImplementedInterfaces = true;
            return this;
        }

        public IRegistrationBuilder AsSelf()
        {
            return this;
        }

        IRegistrationBuilder IRegistrationBuilder.SingleInstance()
        {
            IsSingleInstance = true;
            return this;
        }

        IRegistrationBuilder IRegistrationBuilder.AutoActivate()
        {
            return this;
        }

        IRegistrationBuilder IRegistrationBuilder.ExternallyOwned()
        {
            return this;
        }

        public IRegistrationBuilder AddResolveHandler(Type type)
        {
            return this;
        }

        public IReadOnlyList<IDependency> Dependencies { get; }

        private static IDependency GetParameterType(ParameterInfo parameterInfo)
        {
            var type = parameterInfo.ParameterType;

            var dependencyType = DependencyType.Single;

            // Layers are peeled until neither kind is left: a collection layer sets the kind to
            // Multiple and moves to its element type, and a delegate layer moves to its return
            // type.
            while (type.IsIEnumerable() || IsDelegate(type))
            {
                while (type.IsIEnumerable())
                {
                    // string implements IEnumerable<char>, so it must stop here; it is returned as
                    // itself with the kind found so far, not unwrapped to char.
                    if (type == typeof(string))
                    {
                        return new Dependency(type, dependencyType);
                    }

                    dependencyType = DependencyType.Multiple;
                    type = type.GetCollectionSubType();
                }

                // The loop has no body; its step alone walks return types, e.g. Func<Func<T>> down
                // to T.
                for (; IsDelegate(type); type = type.GetDelegateReturnType())
                {
                }
            }

            return new Dependency(type, dependencyType);
        }

        private static bool IsDelegate(Type type) => typeof(MulticastDelegate).IsAssignableFrom(type);
    }
}
