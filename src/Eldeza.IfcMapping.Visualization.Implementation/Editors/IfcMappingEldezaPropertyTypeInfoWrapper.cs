/*
 * Pairs an IfcMappingEldezaPropertyTypeInfo with the string shown for it in a drop-down and
 * compares by value over both parts.
 */
using System;
using Prisarix.Common.Guard;

#nullable enable

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors
{
    internal sealed class IfcMappingEldezaPropertyTypeInfoWrapper : IEquatable<IfcMappingEldezaPropertyTypeInfoWrapper>
    {
        public IfcMappingEldezaPropertyTypeInfoWrapper(global::Eldeza.IfcMapping.Visualization.IfcMappingEldezaPropertyTypeInfo value, string stringRepresentation)
        {
            Guard.ThrowIf.Argument.IsNull<global::Eldeza.IfcMapping.Visualization.IfcMappingEldezaPropertyTypeInfo>(value, "value");
            Guard.ThrowIf.Argument.IsNull<string>(stringRepresentation, "stringRepresentation");
            Value = value;
            Representation = stringRepresentation;
        }

        public global::Eldeza.IfcMapping.Visualization.IfcMappingEldezaPropertyTypeInfo Value { get; }
        public string Representation { get; }

        public bool Equals(IfcMappingEldezaPropertyTypeInfoWrapper? other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // Equal only when both the info and its text match, with the text compared ordinally
            // and case-sensitively; the same info with different text counts as a different item.
            return Value.Equals(other.Value) && Representation.Equals(other.Representation, StringComparison.Ordinal);
        }

        public override bool Equals(object? obj)
        {
            // The class declares no == operator, so this compares references.
            if (this == obj)
            {
                return true;
            }

            return obj is IfcMappingEldezaPropertyTypeInfoWrapper wrapper && Equals(wrapper);
        }

        public override int GetHashCode()
        {
            // Combines the same two members that Equals compares, so equal wrappers produce equal
            // hash codes.
            return HashCode.Combine(Value, Representation);
        }
    }
}
