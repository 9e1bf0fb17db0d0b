/*
 * Pairs a property name with an IndirectInstanceFieldId as an immutable value. Two instances are
 * equal only when both the name and the identifier match, and the hash code combines the same two
 * parts. ToString prints both members in braces.
 */
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Collections.Generic;
using System.Text;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    /// <summary>
    /// Represents property name and its identifier that is resolved in context of some components assembly.
    /// </summary>
    public readonly struct NamedIndirectPropertyIdentifier : IEquatable<NamedIndirectPropertyIdentifier>
    {
        /// <summary>
        /// These fields back the init-only properties, so an object initializer or with-expression
        /// can replace either value while the struct stays readonly.
        /// </summary>
        private readonly string _name;
        private readonly IndirectInstanceFieldId _instanceFieldId;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Name">Property name.</param>
        /// <param name="InstanceFieldId">Indirect property identifier.</param>
        public NamedIndirectPropertyIdentifier(string Name, IndirectInstanceFieldId InstanceFieldId)
        {
            // Nothing is validated here: a null name is stored as given.
            // default(NamedIndirectPropertyIdentifier) also has a null name.
            _name = Name;
            _instanceFieldId = InstanceFieldId;
        }

        /// <summary>
        /// Property name.
        /// </summary>
        public string Name { get => _name; init => _name = value; }

        /// <summary>
        /// Indirect property identifier.
        /// </summary>
        public IndirectInstanceFieldId InstanceFieldId { get => _instanceFieldId; init => _instanceFieldId = value; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("NamedIndirectPropertyIdentifier");
            builder.Append(" { ");
            // PrintMembers always returns true, so the space before the closing brace is always
            // added, giving "NamedIndirectPropertyIdentifier { Name = Width, InstanceFieldId = ...
            // }".
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        private bool PrintMembers(StringBuilder builder)
        {
            builder.Append("Name = ");
            // The cast selects Append(object), which appends nothing for null, so a null name
            // prints as "Name = ,".
            builder.Append((object)Name);
            builder.Append(", InstanceFieldId = ");
            builder.Append(InstanceFieldId.ToString());
            return true;
        }

        public static bool operator !=(NamedIndirectPropertyIdentifier left, NamedIndirectPropertyIdentifier right)
        {
            return !(left == right);
        }

        public static bool operator ==(NamedIndirectPropertyIdentifier left, NamedIndirectPropertyIdentifier right)
        {
            return left.Equals(right);
        }

        public override int GetHashCode()
        {
            // The name's hash (0 for null) is multiplied by the constant and the identifier's hash
            // is added. The arithmetic wraps on overflow in an unchecked context.
            return EqualityComparer<string>.Default.GetHashCode(_name) * -1521134295 + EqualityComparer<IndirectInstanceFieldId>.Default.GetHashCode(_instanceFieldId);
        }

        public override bool Equals(object obj)
        {
            // Returns false for null or for any value that is not this struct.
            return obj is NamedIndirectPropertyIdentifier other && Equals(other);
        }

        public bool Equals(NamedIndirectPropertyIdentifier other)
        {
            // The name comparison is ordinal and case-sensitive, so "width" and "Width" are
            // different identifiers.
            return EqualityComparer<string>.Default.Equals(_name, other._name) && EqualityComparer<IndirectInstanceFieldId>.Default.Equals(_instanceFieldId, other._instanceFieldId);
        }

        /// <summary>
        /// Enables positional deconstruction, as in var (name, id) = identifier.
        /// </summary>
        public void Deconstruct(out string Name, out IndirectInstanceFieldId InstanceFieldId)
        {
            Name = this.Name;
            InstanceFieldId = this.InstanceFieldId;
        }
    }
}
