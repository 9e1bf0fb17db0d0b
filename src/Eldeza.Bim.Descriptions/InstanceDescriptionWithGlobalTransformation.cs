/*
 * Describes a product instance by one mandatory global transformation matrix. The static
 * constructor registers that single member and the CreateFromMembers factory under
 * IInstanceDescriptionWithGlobalTransformation, and the factory builds the description from the
 * first resolved value. Equality compares Id and the matrix, and NeedRebuild never asks for a
 * rebuild.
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
    public sealed class InstanceDescriptionWithGlobalTransformation: ProductInstanceDescriptionBase, IInstanceDescriptionWithGlobalTransformation, IEquatable<InstanceDescriptionWithGlobalTransformation>, INeedRebuildProvider {
        public InstanceDescriptionWithGlobalTransformation( ProductInstanceId id, IGlobalTransformationMatrix GlobalTransformation ) : base( id ) {
            this.GlobalTransformation = GlobalTransformation;
        }
        /// <summary>
        /// Registration happens when the runtime first initializes this type, before any instance
        /// is created or any static member is read.
        /// </summary>
        static InstanceDescriptionWithGlobalTransformation() {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription( typeof(IInstanceDescriptionWithGlobalTransformation), 
                new InstanceDescriptionInfo(
                    new DescriptionMember[] {
                        new DescriptionMember( typeof(IGlobalTransformationMatrix), PresenceType.Mandatory ),
                    },
                    CreateFromMembers
                )
            );
        }
        public IGlobalTransformationMatrix GlobalTransformation {
            get;
        }
        public bool Equals( InstanceDescriptionWithGlobalTransformation other ) {
            if( (object)other==null) {
                return false;
            }
            if( ReferenceEquals( this, other ) ) {
                return true;
            }
            if( this.GetType()!=other.GetType() ) {
                return false;
            }
            // The object cast makes the comparison use the matrix's virtual Object.Equals. A null
            // GlobalTransformation on this side throws NullReferenceException.
            return Id.Equals( other.Id ) && ((object)GlobalTransformation).Equals( other.GlobalTransformation );
        }
        public override bool Equals( object obj ) {
            return Equals( obj as InstanceDescriptionWithGlobalTransformation );
        }
        /// <summary>
        /// Both branches return false, so this description stays valid whatever typed families
        /// arrive.
        /// </summary>
        public bool NeedRebuild( DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies ) {
            if( member.Equals( new DescriptionMember( typeof(IGlobalTransformationMatrix), PresenceType.Mandatory ) ) ) {
                return false;
            } else {
                return false;
            }
        }
        /// <summary>
        /// members[0] must be an IGlobalTransformationMatrix, and any other type makes the cast
        /// throw.
        /// </summary>
        private static IProductInstanceDescription CreateFromMembers( ProductInstanceId id, IReadOnlyList<object> members ) {
            return new InstanceDescriptionWithGlobalTransformation( id, (IGlobalTransformationMatrix)members[0] );
        }
    }
}
