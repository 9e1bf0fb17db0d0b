/*
 * Describes a level instance by three optional parts, a space graphic model, a level and a global
 * transformation matrix, each kept as a Presence built from a family id and a type. The static
 * constructor registers the description interface in the generated descriptions map, with the
 * three optional members in a fixed order and CreateFromMembers as the factory. Unlike the
 * required-member descriptions, NeedRebuild compares the family id stored for a member against the
 * families now offered for it. It asks for a rebuild whenever those no longer line up.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class LevelInstanceDescription:
        ProductInstanceDescriptionBase,
        ILevelInstanceDescription,
        IProductInstanceDescription,
        IEquatable<LevelInstanceDescription>,
        INeedRebuildProvider
    {
        public LevelInstanceDescription(
            ProductInstanceId id,
            Presence<ISpaceGraphicModel> GraphicModelPresence,
            Presence<ILevel> LevelPresence,
            Presence<IGlobalTransformationMatrix> GlobalTransformationMatrix
            ): base(id)
        {
            this.GraphicModelPresence = GraphicModelPresence;
            this.LevelPresence = LevelPresence;
            this.GlobalTransformationMatrix = GlobalTransformationMatrix;
        }

        public Presence<ISpaceGraphicModel> GraphicModelPresence { get; }

        public Presence<ILevel> LevelPresence { get; }

        public Presence<IGlobalTransformationMatrix> GlobalTransformationMatrix { get; }

        static LevelInstanceDescription()
        {
            // All three members are Optional. NeedRebuild matches on the same type and presence
            // pair, so a Required member of one of these types would not match and would get
            // false. The list order is the index order CreateFromMembers reads.
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
                typeof(ILevelInstanceDescription),
                new InstanceDescriptionInfo(
                    [
                        new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.Optional),
                        new DescriptionMember(typeof(ILevel), PresenceType.Optional),
                        new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.Optional),
                    ],
                    CreateFromMembers
                    )
                );
        }

        public bool Equals(LevelInstanceDescription? other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // Equal only when the id and all three presences are equal, each compared with the
            // Presence type's own Equals.
            return Id.Equals(other.Id)
                && GraphicModelPresence.Equals(other.GraphicModelPresence)
                && LevelPresence.Equals(other.LevelPresence)
                && GlobalTransformationMatrix.Equals(other.GlobalTransformationMatrix);
        }

        public override bool Equals(object? obj)
        {
            // Objects of another type become null through as and compare unequal.
            return Equals(obj as LevelInstanceDescription);
        }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // Each of the three blocks follows the same rule: a rebuild is needed unless exactly
            // one family is offered and its id equals the stored presence id. For example, with
            // GraphicModelPresence.Id F1, an offer of {(F2, T)} gives true, and {(F1, T)} falls
            // through to the later checks.
            if (member.Equals(new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.Optional)))
            {
                // An empty set (count 0) and a set with two or more families both return true.
                // This guard also keeps Single from throwing.
                if (typedFamilies.Count is not 1)
                    return true;
                var (FamilyId, _) = typedFamilies
                    .Single();
                if (!GraphicModelPresence
                    .Id
                    .Equals(FamilyId))
                {
                    return true;
                }
            }
            // Same test for the level presence. An empty offer, a multiple offer, or a different
            // single family id requests a rebuild.
            if (member.Equals(new DescriptionMember(typeof(ILevel), PresenceType.Optional)))
            {
                if (typedFamilies.Count is not 1)
                    return true;
                var (FamilyId, _) = typedFamilies
                    .Single();
                if (!LevelPresence
                    .Id
                    .Equals(FamilyId))
                {
                    return true;
                }
            }
            // Same test for the matrix presence, compared by its stored family id.
            if (member.Equals(new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.Optional)))
            {
                if (typedFamilies.Count is not 1)
                    return true;
                var (FamilyId, _) = typedFamilies
                    .Single();
                if (!GlobalTransformationMatrix
                    .Id
                    .Equals(FamilyId))
                {
                    return true;
                }
            }
            // Reached when the member is none of the three optional members, or when its single
            // offered family id matches the stored one.
            return false;
        }

        private static IProductInstanceDescription CreateFromMembers(
            ProductInstanceId id, IReadOnlyList<object> members
            )
        {
            // Each item in members must be a boxed (FamilyId, Type) tuple. Its first element
            // becomes the presence id and its second is passed as the type. Index 0 feeds the
            // graphic model, 1 the level and 2 the matrix. A missing index or an item of another
            // shape throws.
            return new LevelInstanceDescription(
                id,
                new Presence<ISpaceGraphicModel>(
                    (((FamilyId, Type))members[0]).Item1,
                    (((FamilyId, Type))members[0]).Item2),
                new Presence<ILevel>(
                    (((FamilyId, Type))members[1]).Item1,
                    (((FamilyId, Type))members[1]).Item2),
                new Presence<IGlobalTransformationMatrix>(
                    (((FamilyId, Type))members[2]).Item1,
                    (((FamilyId, Type))members[2]).Item2)
                );
        }

    }
}
