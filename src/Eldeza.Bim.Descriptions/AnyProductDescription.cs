/*
 * Describes any product, with no member conditions at all. The static constructor registers
 * IAnyProductDescription in the shared description map with an empty member array and a factory
 * that needs only an id. Instances hold just the repository id. They compare equal by exact type
 * and id, and never report a need to rebuild.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class AnyProductDescription : ProductDescriptionBase, IAnyProductDescription, IEquatable<AnyProductDescription>, INeedRebuildProvider
    {
        public AnyProductDescription(RepositoryObjectId id) : base(id) { }


        /// <summary>
        /// Because the registration uses new DescriptionMember[0], the factory is handed no members
        /// to read.
        /// </summary>
        static AnyProductDescription()
        {
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IAnyProductDescription), new ProductDescriptionInfo(new DescriptionMember[0], CreateFromMembers));
    }

        /// <summary>
        /// Null gives false. Otherwise equality needs the same runtime type and an equal Id.
        /// </summary>
        public bool Equals(AnyProductDescription other)
        {
            if (other == null)
            {
            return false;
            }
            if (ReferenceEquals(this, other))
            {
            return true;
            }
            if (GetType() != other.GetType())
            {
            return false;
            }
            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AnyProductDescription);
        }

        /// <summary>
        /// Returns false for every input, since no member is registered whose families could be
        /// checked.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member
            , ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            return false;
        }

        /// <summary>
        /// members is not read, because the empty member list leaves nothing to extract.
        /// </summary>
        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new AnyProductDescription(id);
        }
    }
}
