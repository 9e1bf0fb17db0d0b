/*
 * Holds a product instance id together with one required set of trace surface incut points as an
 * immutable description. The static constructor registers the description interface in the
 * generated descriptions map, with a one-member list and CreateFromMembers as the factory that
 * rebuilds instances from a member list.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceWithSurfaceIncutPoints:
        ProductInstanceDescriptionBase,
        IInstanceWithSurfaceIncutPoints,
        IProductInstanceDescription,
        IEquatable<InstanceWithSurfaceIncutPoints>,
        INeedRebuildProvider
    {
        public InstanceWithSurfaceIncutPoints(
            ProductInstanceId id,
            ITraceSurfaceIncutPoints IncutPoints
            ): base(id)
        {
            this.IncutPoints = IncutPoints;
        }

        public ITraceSurfaceIncutPoints IncutPoints { get; }

        static InstanceWithSurfaceIncutPoints()
        {
            // Executes once, before the class is first used. The single member listed here is what
            // the factory reads at index 0.
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
                typeof(IInstanceWithSurfaceIncutPoints),
                new InstanceDescriptionInfo(
                    [
                        new DescriptionMember(typeof(ITraceSurfaceIncutPoints), PresenceType.Required),
                    ],
                    CreateFromMembers
                    )
                );
        }

        public bool Equals(InstanceWithSurfaceIncutPoints? other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // Equal only when the ids match and the incut points are equal by their own Equals.
            return Id.Equals(other.Id)
                && IncutPoints
                    .Equals(other.IncutPoints);
        }

        public override bool Equals(object? obj)
        {
            // Any other type turns into null through as, so the comparison yields false.
            return Equals(obj as InstanceWithSurfaceIncutPoints);
        }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // Every member, this one included, gives false, and typedFamilies is ignored, so no
            // rebuild is ever requested.
            if (member.Equals(new DescriptionMember(typeof(ITraceSurfaceIncutPoints), PresenceType.Required)))
                return false;
            return false;
        }

        private static IProductInstanceDescription CreateFromMembers(
            ProductInstanceId id, IReadOnlyList<object> members
            )
        {
            // Casts index 0 to the incut points. An empty list or an object of another type
            // throws.
            return new InstanceWithSurfaceIncutPoints(
                id,
                (ITraceSurfaceIncutPoints)members[0]
                );
        }

    }
}
