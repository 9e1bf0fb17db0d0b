/*
 * Describes a product instance by a required global transformation matrix and a required axis. The
 * static constructor registers both mandatory members with the CreateFromMembers factory under
 * IInstanceDescriptionWithAxis, and the factory builds the description from the resolved values in
 * that order. NeedRebuild answers false for every member, so changes in typed families never mark
 * it stale.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions {
    [GeneratedDescriptionImplementation ]
    public sealed class InstanceDescriptionWithAxis: ProductInstanceDescriptionBase, IInstanceDescriptionWithAxis, IEquatable<InstanceDescriptionWithAxis>, INeedRebuildProvider {
        public InstanceDescriptionWithAxis( ProductInstanceId id, IGlobalTransformationMatrix TransformationMatrix, IAxis Axis ) : base( id ) {
            this.TransformationMatrix = TransformationMatrix;
            this.Axis = Axis;
        }
        static InstanceDescriptionWithAxis() {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription( typeof(IInstanceDescriptionWithAxis), 
                new InstanceDescriptionInfo(
                    new DescriptionMember[] {
                        new DescriptionMember( typeof(IGlobalTransformationMatrix), PresenceType.Mandatory ),
                        new DescriptionMember( typeof(IAxis), PresenceType.Mandatory ),
                    },
                    CreateFromMembers
                )
            );
        }
        public IGlobalTransformationMatrix TransformationMatrix {
            get;
        }
        public IAxis Axis {
            get;
        }
        public bool Equals( InstanceDescriptionWithAxis other ) {
            if( (object)other==null) {
                return false;
            }
            if( ReferenceEquals( this, other ) ) {
                return true;
            }
            if( this.GetType()!=other.GetType() ) {
                return false;
            }
            // The casts to object send both comparisons to the virtual Object.Equals, so equality
            // is whatever the matrix and axis types define there. A null matrix or axis on this
            // side throws.
            return Id.Equals( other.Id ) && ((object)TransformationMatrix).Equals( other.TransformationMatrix ) && ((object)Axis).Equals( other.Axis );
        }
        public override bool Equals( object obj ) {
            return Equals( obj as InstanceDescriptionWithAxis );
        }
        /// <summary>
        /// Neither member depends on family typing, so each branch returns false, unknown members
        /// included.
        /// </summary>
        public bool NeedRebuild( DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies ) {
            if( member.Equals( new DescriptionMember( typeof(IGlobalTransformationMatrix), PresenceType.Mandatory ) ) ) {
                return false;
            } else if( member.Equals( new DescriptionMember( typeof(IAxis), PresenceType.Mandatory ) ) ) {
                return false;
            } else {
                return false;
            }
        }
        /// <summary>
        /// members[0] must be the matrix and members[1] the axis, matching the registered member
        /// order. An item of the wrong type makes the cast throw InvalidCastException.
        /// </summary>
        private static IProductInstanceDescription CreateFromMembers( ProductInstanceId id, IReadOnlyList<object> members ) {
            return new InstanceDescriptionWithAxis( id, (IGlobalTransformationMatrix)members[0], (IAxis)members[1] );
        }
    }
}
