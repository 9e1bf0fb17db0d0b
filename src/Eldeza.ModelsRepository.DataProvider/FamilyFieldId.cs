/*
 * Identifies a data value field of a family facade, optionally with the position of that family in
 * a hierarchy. FamilyFieldId is a record struct whose default value has null members and so fails
 * IsValid. FamilyFieldIdInHierarchy wraps one, built only from non-null parts, and adds a
 * FamilyLocationInHierarchy. Equality and hashing of the class use the facade id, field id and
 * location together.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider
{
    [StructShouldBeCheckedBeforeUse(nameof(IsValid))]
    public readonly record struct FamilyFieldId(
        FamilyFacadeId FacadeId,
        DataValueFieldId PropertyId)
    {
        public bool IsValid => FacadeId is not null && PropertyId is not null;
    }

    public sealed class FamilyFieldIdInHierarchy : IEquatable<FamilyFieldIdInHierarchy>
    {
        /// <summary>
        /// The empty value uses the empty facade and field ids at the Self location with level 0.
        /// </summary>
        public static readonly FamilyFieldIdInHierarchy Empty = new(
            FamilyFacadeId.Empty, DataValueFieldId.Empty, FamilyLocationInHierarchy.Self);

        /// <summary>
        /// The constructor guards reject null parts, so the struct held here always passes IsValid.
        /// </summary>
        private FamilyFieldId FamilyFieldId { get; }

        public FamilyFieldIdInHierarchy(FamilyFacadeId facadeId, DataValueFieldId fieldId,
            FamilyLocationInHierarchy familyLocation)
        {
            Guard.ThrowIf.Argument.IsNull(familyLocation, nameof(familyLocation));
            Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            FamilyFieldId = new FamilyFieldId(facadeId, fieldId);
            FamilyLocation = familyLocation;
        }

        public FamilyFacadeId FacadeId => FamilyFieldId.FacadeId;

        public DataValueFieldId FieldId => FamilyFieldId.PropertyId;

        public FamilyLocationInHierarchy FamilyLocation { get; }

        public bool Equals(FamilyFieldIdInHierarchy? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Two ids for the same field at different hierarchy levels are not equal, because the
            // location is compared as well.
            return FacadeId.Equals(other.FacadeId) && FieldId.Equals(other.FieldId) &&
                   FamilyLocation.Equals(other.FamilyLocation);
        }

        public override bool Equals(object? obj)
        {
            return ReferenceEquals(this, obj) || obj is FamilyFieldIdInHierarchy other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(FacadeId, FieldId, FamilyLocation);
        }
    }
}
