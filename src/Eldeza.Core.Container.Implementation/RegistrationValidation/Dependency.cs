/*
 * Represents one constructor dependency as a pair of a type and a DependencyType. Two instances
 * with the same pair are equal and hash alike, so they can be compared or used as keys.
 */
using Eldeza.Core.Container.RegistrationValidation;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.Core.Container.Implementation.RegistrationValidation
{
    internal sealed class Dependency : IDependency, IEquatable<Dependency>
    {
        public Dependency(Type type, DependencyType dependencyType)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            Type = type;
            DependencyType = dependencyType;
        }

        public Type Type { get; }

        public DependencyType DependencyType { get; }

        public bool Equals(Dependency? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Type == other.Type && DependencyType == other.DependencyType;
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is Dependency other && Equals(other);
        }

        /// <summary>
        /// Multiplying the type's hash by 397 before the XOR keeps the DependencyType bits from
        /// cancelling into it; equal pairs always give equal hashes, as Equals requires.
        /// </summary>
        public override int GetHashCode() => (Type.GetHashCode() * 397) ^ (int)DependencyType;
    }
}
