/*
 * Holds a product instance id together with a required linear volume and a required global
 * transformation matrix as an immutable description. The static constructor registers the
 * description interface in the generated descriptions map, with both members in a fixed order and
 * CreateFromMembers as the factory. The factory reads the parts back by position, so it depends on
 * the same order as the registered list.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceWithLinearVolume:
        ProductInstanceDescriptionBase,
        IInstanceWithLinearVolume,
        IProductInstanceDescription,
        IEquatable<InstanceWithLinearVolume>,
        INeedRebuildProvider
    {
        public InstanceWithLinearVolume(
            ProductInstanceId id,
            ILinearVolume LinearVolume,
            IGlobalTransformationMatrix GlobalTransformation
            ): base(id)
        {
            this.LinearVolume = LinearVolume;
            this.GlobalTransformation = GlobalTransformation;
        }

        public ILinearVolume LinearVolume { get; }

        public IGlobalTransformationMatrix GlobalTransformation { get; }

        static InstanceWithLinearVolume()
        {
            // The volume comes first and the matrix second. CreateFromMembers casts members[0] and
            // members[1] in exactly this order, so both places must change together.
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
                typeof(IInstanceWithLinearVolume),
                new InstanceDescriptionInfo(
                    [
                        new DescriptionMember(typeof(ILinearVolume), PresenceType.Required),
                        new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.Required),
                    ],
                    CreateFromMembers
                    )
                );
        }

        public bool Equals(InstanceWithLinearVolume? other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // All of id, volume and matrix must be equal, each compared with its own Equals. A
            // mismatch in the first part stops the check early.
            return Id.Equals(other.Id)
                && LinearVolume
                    .Equals(other.LinearVolume)
                && GlobalTransformation
                    .Equals(other.GlobalTransformation);
        }

        public override bool Equals(object? obj)
        {
            // Through as, an object of any other type becomes null, and the typed overload returns
            // false for it.
            return Equals(obj as InstanceWithLinearVolume);
        }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // Both required members, and any unlisted member, give false, so this description
            // never reports that it needs rebuilding.
            if (member.Equals(new DescriptionMember(typeof(ILinearVolume), PresenceType.Required)))
                return false;
            if (member.Equals(new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.Required)))
                return false;
            return false;
        }

        private static IProductInstanceDescription CreateFromMembers(
            ProductInstanceId id, IReadOnlyList<object> members
            )
        {
            // Expects exactly the registered order. With fewer than two items, or items of other
            // types, the cast or the index throws.
            return new InstanceWithLinearVolume(
                id,
                (ILinearVolume)members[0],
                (IGlobalTransformationMatrix)members[1]
                );
        }

    }
}
