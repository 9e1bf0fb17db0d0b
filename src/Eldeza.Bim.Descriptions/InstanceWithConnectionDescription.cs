/*
 * Holds a product instance id with two required parts, a space graphic model stored as
 * TransformationMatrix and a space connection point, as an immutable description. The static
 * constructor registers the description interface in the generated descriptions map with an
 * ordered list of the two members and with CreateFromMembers as the factory. The map can then
 * rebuild an instance from a plain object list, and the list order decides which index each part
 * is read from.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceWithConnectionDescription:
        ProductInstanceDescriptionBase,
        IInstanceWithConnectionDescription,
        IProductInstanceDescription,
        IEquatable<InstanceWithConnectionDescription>,
        INeedRebuildProvider
    {
        public InstanceWithConnectionDescription(
            ProductInstanceId id,
            ISpaceGraphicModel TransformationMatrix,
            ISpaceConnectionPoint ConnectionPoint
            ): base(id)
        {
            this.TransformationMatrix = TransformationMatrix;
            this.ConnectionPoint = ConnectionPoint;
        }

        public ISpaceGraphicModel TransformationMatrix { get; }

        public ISpaceConnectionPoint ConnectionPoint { get; }

        static InstanceWithConnectionDescription()
        {
            // The graphic model is listed first and the connection point second, which matches
            // members[0] and members[1] in CreateFromMembers. Swapping one side without the other
            // breaks the casts.
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
                typeof(IInstanceWithConnectionDescription),
                new InstanceDescriptionInfo(
                    [
                        new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.Required),
                        new DescriptionMember(typeof(ISpaceConnectionPoint), PresenceType.Required),
                    ],
                    CreateFromMembers
                    )
                );
        }

        public bool Equals(InstanceWithConnectionDescription? other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // All three must match: the id, the graphic model and the connection point, each
            // compared with its own Equals.
            return Id.Equals(other.Id)
                && TransformationMatrix
                    .Equals(other.TransformationMatrix)
                && ConnectionPoint
                    .Equals(other.ConnectionPoint);
        }

        public override bool Equals(object? obj)
        {
            // Objects of any other type become null through as, so they compare unequal.
            return Equals(obj as InstanceWithConnectionDescription);
        }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // Both required members, and any other member, lead to false, so this description
            // never asks for a rebuild, whatever families are passed.
            if (member.Equals(new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.Required)))
                return false;
            if (member.Equals(new DescriptionMember(typeof(ISpaceConnectionPoint), PresenceType.Required)))
                return false;
            return false;
        }

        private static IProductInstanceDescription CreateFromMembers(
            ProductInstanceId id, IReadOnlyList<object> members
            )
        {
            // Casts by position. A list with fewer than two items, or items of other types, throws
            // here.
            return new InstanceWithConnectionDescription(
                id,
                (ISpaceGraphicModel)members[0],
                (ISpaceConnectionPoint)members[1]
                );
        }

    }
}
