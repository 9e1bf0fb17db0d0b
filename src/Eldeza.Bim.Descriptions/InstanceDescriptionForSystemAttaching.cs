/*
 * Describes a product instance that has a product name but no system, no level and no building,
 * for attaching it to a system. The static constructor registers these four members and the
 * CreateFromMembers factory under IInstanceDescriptionForSystemAttaching, and the factory rebuilds
 * an instance from the resolved name. Equality rests on Id and Name alone. Of all the members,
 * only the name can make NeedRebuild report the description as stale.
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
    public sealed class InstanceDescriptionForSystemAttaching: ProductInstanceDescriptionBase, IInstanceDescriptionForSystemAttaching, IEquatable<InstanceDescriptionForSystemAttaching>, INeedRebuildProvider {
        public InstanceDescriptionForSystemAttaching( ProductInstanceId id, Presence<IProductName> Name ) : base( id ) {
            this.Name = Name;
        }
        /// <summary>
        /// These three absences return a static Instance and store nothing in the object, so they
        /// add no state to compare or rebuild.
        /// </summary>
        public Absence<ISystem> SystemAbsence {
            get =>Absence<ISystem>.Instance;
        }
        public Absence<ILevel> LevelAbsence {
            get =>Absence<ILevel>.Instance;
        }
        public Absence<IBuilding> BuildingAbsence {
            get =>Absence<IBuilding>.Instance;
        }
        /// <summary>
        /// Runs once, before first use of the type. Until then the description is not in
        /// GeneratedDescriptionsMap.
        /// </summary>
        static InstanceDescriptionForSystemAttaching() {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription( typeof(IInstanceDescriptionForSystemAttaching), 
                new InstanceDescriptionInfo(
                    new DescriptionMember[] {
                        new DescriptionMember( typeof(ISystem), PresenceType.Absence ),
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
        /// <summary>
        /// Two descriptions are equal when they have the same Id and equal Name presence. The three
        /// stateless absences are not compared.
        /// </summary>
        public bool Equals( InstanceDescriptionForSystemAttaching other ) {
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
            return Equals( obj as InstanceDescriptionForSystemAttaching );
        }
        /// <summary>
        /// The absence members never need a rebuild. The name member needs one unless the typed
        /// families hold exactly one pair whose FamilyId equals Name.Id. Example: {(F1, T)} with
        /// Name.Id F1 returns false; {(F2, T)} or {} returns true. Single below cannot throw
        /// because the count was checked first.
        /// </summary>
        public bool NeedRebuild( DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies ) {
            if( member.Equals( new DescriptionMember( typeof(ISystem), PresenceType.Absence ) ) ) {
                return false;
            } else if( member.Equals( new DescriptionMember( typeof(ILevel), PresenceType.Absence ) ) ) {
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
        /// Only members[0] is read, as a (FamilyId, Type) pair. Any other first item makes the
        /// unboxing cast throw.
        /// </summary>
        private static IProductInstanceDescription CreateFromMembers( ProductInstanceId id, IReadOnlyList<object> members ) {
            return new InstanceDescriptionForSystemAttaching( id, new Presence<IProductName>( (FamilyId)((ValueTuple<FamilyId, Type>)members[0]).Item1, (Type)((ValueTuple<FamilyId, Type>)members[0]).Item2 ) );
        }
    }
}
