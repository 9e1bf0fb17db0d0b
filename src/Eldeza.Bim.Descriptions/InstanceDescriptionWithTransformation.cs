/*
 * Holds a product instance id together with one required space graphic model as an immutable
 * description. The static constructor registers the description interface in the generated
 * descriptions map, paired with an ordered member list and with CreateFromMembers. A member's
 * position in that list is the index the factory reads, so the two must stay in the same order.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceDescriptionWithTransformation:
        ProductInstanceDescriptionBase,
        IInstanceDescriptionWithTransformation,
        IProductInstanceDescription,
        IEquatable<InstanceDescriptionWithTransformation>,
        INeedRebuildProvider
    {
        public InstanceDescriptionWithTransformation(
            ProductInstanceId id,
            ISpaceGraphicModel SpaceGraphicModel
            ): base(id)
        {
            this.SpaceGraphicModel = SpaceGraphicModel;
        }

        public ISpaceGraphicModel SpaceGraphicModel { get; }

        static InstanceDescriptionWithTransformation()
        {
            // Runs once, before the first instance is created or a static member is used, so the
            // map has no entry for the interface until this class has been touched.
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
                typeof(IInstanceDescriptionWithTransformation),
                new InstanceDescriptionInfo(
                    [
                        new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.Required),
                    ],
                    CreateFromMembers
                    )
                );
        }

        public bool Equals(InstanceDescriptionWithTransformation? other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // Two descriptions are equal only when their ids match and their graphic models are
            // equal by the model's own Equals.
            return Id.Equals(other.Id)
                && SpaceGraphicModel
                    .Equals(other.SpaceGraphicModel);
        }

        public override bool Equals(object? obj)
        {
            // The as cast turns any object of another type into null, and the typed overload
            // returns false for null.
            return Equals(obj as InstanceDescriptionWithTransformation);
        }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // Every member gets false, including this required model, and typedFamilies is never
            // read.
            if (member.Equals(new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.Required)))
                return false;
            return false;
        }

        private static IProductInstanceDescription CreateFromMembers(
            ProductInstanceId id, IReadOnlyList<object> members
            )
        {
            // members[0] must be the graphic model. A shorter list or an object of another type
            // makes this call throw instead of returning a description.
            return new InstanceDescriptionWithTransformation(
                id,
                (ISpaceGraphicModel)members[0]
                );
        }

    }
}
