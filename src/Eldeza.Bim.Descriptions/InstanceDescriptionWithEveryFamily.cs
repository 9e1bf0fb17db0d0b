/*
 * Describes a product instance by two lists, one of predefined family facades and one of custom
 * family facades, each registered with PresenceType.Any. The static constructor registers both
 * members and the CreateFromMembers factory under IInstanceDescriptionWithEveryFamily. Equality
 * compares the lists element by element. NeedRebuild asks for a rebuild of a list member whenever
 * the incoming typed families or the current list are non-empty.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions {
    [GeneratedDescriptionImplementation ]
    public sealed class InstanceDescriptionWithEveryFamily: ProductInstanceDescriptionBase, IInstanceDescriptionWithEveryFamily, IEquatable<InstanceDescriptionWithEveryFamily>, INeedRebuildProvider {
        public InstanceDescriptionWithEveryFamily( ProductInstanceId id, IReadOnlyList<IPredefinedFamilyFacade> PredefinedFamilies, IReadOnlyList<ICustomFamilyFacade> CustomFamilies ) : base( id ) {
            this.PredefinedFamilies = PredefinedFamilies;
            this.CustomFamilies = CustomFamilies;
        }
        static InstanceDescriptionWithEveryFamily() {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription( typeof(IInstanceDescriptionWithEveryFamily), 
                new InstanceDescriptionInfo(
                    new DescriptionMember[] {
                        new DescriptionMember( typeof(IPredefinedFamilyFacade), PresenceType.Any ),
                        new DescriptionMember( typeof(ICustomFamilyFacade), PresenceType.Any ),
                    },
                    CreateFromMembers
                )
            );
        }
        public IReadOnlyList<IPredefinedFamilyFacade> PredefinedFamilies {
            get;
        }
        public IReadOnlyList<ICustomFamilyFacade> CustomFamilies {
            get;
        }
        public bool Equals( InstanceDescriptionWithEveryFamily other ) {
            if( (object)other==null) {
                return false;
            }
            if( ReferenceEquals( this, other ) ) {
                return true;
            }
            if( this.GetType()!=other.GetType() ) {
                return false;
            }
            // SequenceEqual makes order matter, so the same facades in a different order make two
            // descriptions unequal.
            return Id.Equals( other.Id ) && PredefinedFamilies.SequenceEqual( other.PredefinedFamilies ) && CustomFamilies.SequenceEqual( other.CustomFamilies );
        }
        public override bool Equals( object obj ) {
            return Equals( obj as InstanceDescriptionWithEveryFamily );
        }
        /// <summary>
        /// Returns false only when both the incoming typed families and the stored list for that
        /// member are empty. Example: an empty set with an empty CustomFamilies gives false, while
        /// one typed family or one stored custom facade gives true. Unknown members give false.
        /// </summary>
        public bool NeedRebuild( DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies ) {
            if( member.Equals( new DescriptionMember( typeof(IPredefinedFamilyFacade), PresenceType.Any ) ) ) {
                if( typedFamilies.Count!=0 || PredefinedFamilies.Count!=0 ) {
                    return true;
                }
                return false;
            } else if( member.Equals( new DescriptionMember( typeof(ICustomFamilyFacade), PresenceType.Any ) ) ) {
                if( typedFamilies.Count!=0 || CustomFamilies.Count!=0 ) {
                    return true;
                }
                return false;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Each member arrives as a list of IFamilyFacadeBase and is narrowed with
        /// FamilyFacadeExtensions.Cast. members[0] feeds the predefined list and members[1] the
        /// custom list, matching the registered order.
        /// </summary>
        private static IProductInstanceDescription CreateFromMembers( ProductInstanceId id, IReadOnlyList<object> members ) {
            return new InstanceDescriptionWithEveryFamily( id, FamilyFacadeExtensions.Cast<IPredefinedFamilyFacade>( (IReadOnlyList<IFamilyFacadeBase>)members[0] ), FamilyFacadeExtensions.Cast<ICustomFamilyFacade>( (IReadOnlyList<IFamilyFacadeBase>)members[1] ) );
        }
    }
}
