/*
 * Describes a family for display by name, with value equality on that name.
 */
namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class FamilyGuiDescriptor : IFamilyGuiDescriptor, IEquatable<FamilyGuiDescriptor>
    {
        public FamilyGuiDescriptor(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name);
            Name = name;
        }

        public string Name { get; }

        public bool Equals(FamilyGuiDescriptor other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Comparison is ordinal, so names that differ only in case are treated as different
            // descriptors.
            return string.Equals(Name, other.Name, StringComparison.Ordinal);
        }

        /// <summary>
        /// This path covers calls made through object, such as from hash-based collections, and
        /// sends any FamilyGuiDescriptor to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is FamilyGuiDescriptor other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashes with the same ordinal rule that Equals uses, so equal descriptors always hash
            // equal; the constructor guarantees Name is not null.
            return Name.GetHashCode(StringComparison.Ordinal);
        }
    }
}
