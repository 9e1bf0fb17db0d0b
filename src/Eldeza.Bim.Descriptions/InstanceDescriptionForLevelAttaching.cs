/*
 * Describes a product instance that has a product name but no level and no building, for attaching
 * it to a level. The static constructor registers the member layout and the CreateFromMembers
 * factory under IInstanceDescriptionForLevelAttaching. The factory builds an instance from the
 * resolved values. NeedRebuild checks, member by member, whether a new set of typed families makes
 * this description stale, and only the name member can ask for a rebuild.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.BasicData.Building;

namespace Eldeza.Bim.Descriptions {
    [GeneratedDescriptionImplementation ]
    public sealed class InstanceDescriptionForLevelAttaching: ProductInstanceDescriptionBase, IInstanceDescriptionForLevelAttaching, IEquatable<InstanceDescriptionForLevelAttaching>, INeedRebuildProvider {
        public InstanceDescriptionForLevelAttaching( ProductInstanceId id, Presence<IProductName> Name ) : base( id ) {
            this.Name = Name;
        }
        /// <summary>
        /// The absence properties read a static Instance and keep no per-object state, which is why
        /// Equals ignores them.
        /// </summary>
        public Absence<ILevel> LevelAbsence {
            get =>Absence<ILevel>.Instance;
        }
        public Absence<IBuilding> BuildingAbsence {
            get =>Absence<IBuilding>.Instance;
        }
        /// <summary>
        /// C# runs this once before the type is first used, so the description is registered only
        /// after something touches this class. NeedRebuild compares against these same member
        /// triples.
        /// </summary>
        static InstanceDescriptionForLevelAttaching() {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription( typeof(IInstanceDescriptionForLevelAttaching), 
                new InstanceDescriptionInfo(
                    new DescriptionMember[] {
                        new DescriptionMember( typeof(ILevel), PresenceType.Absence ),
                        new DescriptionMember( typeof(IBuilding), PresenceType.Absence ),
                        new DescriptionMember( typeof(IProductName), PresenceType.Presence ),
                    },
                    CreateFromMembers
                )
            );
        }
        public Presence<IProductName> Name {
            get;
        }
        public bool Equals( InstanceDescriptionForLevelAttaching other ) {
            if( (object)other==null) {
                return false;
            }
            if( ReferenceEquals( this, other ) ) {
                return true;
            }
            if( this.GetType()!=other.GetType() ) {
                return false;
            }
            return Id.Equals( other.Id ) && Name.Equals( other.Name );
        }
        public override bool Equals( object obj ) {
            return Equals( obj as InstanceDescriptionForLevelAttaching );
        }
        /// <summary>
        /// A rebuild is needed only for the name member, and only when the typed families are not
        /// exactly one family with the name's id. Example: {(F1, T)} with Name.Id F1 gives false,
        /// while {(F2, T)}, an empty set or two entries give true. The Type in each pair is never
        /// compared.
        /// </summary>
        public bool NeedRebuild( DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies ) {
            if( member.Equals( new DescriptionMember( typeof(ILevel), PresenceType.Absence ) ) ) {
                return false;
            } else if( member.Equals( new DescriptionMember( typeof(IBuilding), PresenceType.Absence ) ) ) {
                return false;
            } else if( member.Equals( new DescriptionMember( typeof(IProductName), PresenceType.Presence ) ) ) {
                if( typedFamilies.Count!=1 ) {
                    return true;
                }
                var family=typedFamilies.Single();
                if( Name.Id!=family.Item1 ) {
                    return true;
                }
                return false;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Reads only members[0] as a (FamilyId, Type) pair and passes both parts to the name
        /// presence. A first item of any other type makes the unboxing cast throw.
        /// </summary>
        private static IProductInstanceDescription CreateFromMembers( ProductInstanceId id, IReadOnlyList<object> members ) {
            return new InstanceDescriptionForLevelAttaching( id, new Presence<IProductName>( (FamilyId)((ValueTuple<FamilyId, Type>)members[0]).Item1, (Type)((ValueTuple<FamilyId, Type>)members[0]).Item2 ) );
        }
    }
}
