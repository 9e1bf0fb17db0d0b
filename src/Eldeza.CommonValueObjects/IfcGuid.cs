using System;

namespace Eldeza.CommonValueObjects
{
    /// <summary>
    /// Global unique ID to map value objects to IFC records.
    /// </summary>
    public readonly struct IfcGuid : IEquatable<IfcGuid>
    {
        /// <summary>
        /// Empty guid instance.
        /// </summary>
        public static readonly IfcGuid Empty = new IfcGuid(Guid.Empty);

        /// <summary>
        /// Internal so callers outside the assembly go through IfcGuidAccess to read or create the
        /// raw Guid.
        /// </summary>
        internal Guid Value { get; }

        /// <summary>
        /// Any Guid value is accepted, including Guid.Empty.
        /// </summary>
        internal IfcGuid(Guid value)
        {
            Value = value;
        }

        /// <summary>
        /// Equality test.
        /// </summary>
        /// <param name="other">Guid instance to compare with.</param>
        /// <returns>True in case of equality, false otherwise.</returns>
        public Boolean Equals(IfcGuid other) => Value.Equals(other.Value);

        /// <summary>
        /// Equality test.
        /// </summary>
        /// <param name="obj">Guid instance to compare with.</param>
        /// <returns>True in case of equality, false otherwise.</returns>
        public override Boolean Equals(Object obj)
        {
            // A boxed IfcGuid compares by value; null or any other type, including a plain Guid,
            // is never equal.
            if (obj is IfcGuid ifcGuid)
                return Equals(ifcGuid);

            return false;
        }

        /// <summary>
        /// Gets hash code of guid instance.
        /// </summary>
        /// <returns>Hash code of guid.</returns>
        public override Int32 GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Returns an instance of type System.String that represents the current instance.
        /// </summary>
        /// <returns>An instance of type System.String that represents of the current instance.</returns>
        public override String ToString() => Value.ToString();

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static Boolean operator ==(IfcGuid left, IfcGuid right) => left.Equals(right);

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static Boolean operator !=(IfcGuid left, IfcGuid right) => !left.Equals(right);
    }
}
