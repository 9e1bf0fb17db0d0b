/*
 * Holds a product instance id together with one required current system selection as an immutable
 * description. The static constructor registers the description interface in the generated
 * descriptions map, pairing a single-member list with CreateFromMembers. The map can then build
 * instances from a member list whose first item is the selection.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceWithCurrentSystemDescription:
        ProductInstanceDescriptionBase,
        IInstanceWithCurrentSystemDescription,
        IProductInstanceDescription,
        IEquatable<InstanceWithCurrentSystemDescription>,
        INeedRebuildProvider
    {
        public InstanceWithCurrentSystemDescription(
            ProductInstanceId id,
            ICurrentSystemSelection CurrentSystem
            ): base(id)
        {
            this.CurrentSystem = CurrentSystem;
        }

        public ICurrentSystemSelection CurrentSystem { get; }

        static InstanceWithCurrentSystemDescription()
        {
            // Runs once, before the first use of the class. The one listed member is what
            // CreateFromMembers reads at index 0.
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
                typeof(IInstanceWithCurrentSystemDescription),
                new InstanceDescriptionInfo(
                    [
                        new DescriptionMember(typeof(ICurrentSystemSelection), PresenceType.Required),
                    ],
                    CreateFromMembers
                    )
                );
        }

        public bool Equals(InstanceWithCurrentSystemDescription? other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // Equal only when the ids match and both selections are equal by the selection's own
            // Equals.
            return Id.Equals(other.Id)
                && CurrentSystem
                    .Equals(other.CurrentSystem);
        }

        public override bool Equals(object? obj)
        {
            // A non-matching type becomes null through as, which the typed overload answers with
            // false.
            return Equals(obj as InstanceWithCurrentSystemDescription);
        }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // No member leads to true here, so a rebuild is never requested, and typedFamilies is
            // not read.
            if (member.Equals(new DescriptionMember(typeof(ICurrentSystemSelection), PresenceType.Required)))
                return false;
            return false;
        }

        private static IProductInstanceDescription CreateFromMembers(
            ProductInstanceId id, IReadOnlyList<object> members
            )
        {
            // Expects the selection at index 0. An empty list or an object of another type throws
            // rather than producing a description.
            return new InstanceWithCurrentSystemDescription(
                id,
                (ICurrentSystemSelection)members[0]
                );
        }

    }
}
