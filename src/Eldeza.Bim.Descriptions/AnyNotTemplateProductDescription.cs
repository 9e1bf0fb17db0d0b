/*
 * Describes a product from which an ITemplateProduct is required to be absent. The static
 * constructor registers IAnyNotTemplateProductDescription in the shared description map with one
 * member, ITemplateProduct marked Absent, and a factory that builds an instance from just an id.
 * Instances hold no data beyond the repository id. They compare equal by exact type and id, and
 * never ask for a rebuild.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class AnyNotTemplateProductDescription : ProductDescriptionBase, IAnyNotTemplateProductDescription, IEquatable<AnyNotTemplateProductDescription>, INeedRebuildProvider
    {
        public AnyNotTemplateProductDescription(RepositoryObjectId id) : base(id) { }

        /// <summary>
        /// Returns the shared Absence instance, so every description yields the same object. It
        /// carries no per-instance data and only marks that the template product must not be
        /// present.
        /// </summary>
        public Absence<ITemplateProduct> TemplateProductAbsence => Absence<ITemplateProduct>.Instance;


        /// <summary>
        /// Runs once, before the type is first used, so the registration happens only when the
        /// class is first touched.
        /// </summary>
        static AnyNotTemplateProductDescription()
        {
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IAnyNotTemplateProductDescription), new ProductDescriptionInfo(new[] { new DescriptionMember(typeof(ITemplateProduct), PresenceType.Absent) }, CreateFromMembers));
    }

        /// <summary>
        /// Null gives false. Otherwise equality needs the same runtime type and an equal Id.
        /// </summary>
        public bool Equals(AnyNotTemplateProductDescription other)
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
            return Equals(obj as AnyNotTemplateProductDescription);
        }

        /// <summary>
        /// Returns false for any member and any typed family set. Matching the registered Absent
        /// ITemplateProduct member leads to the same answer.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member
            , ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(ITemplateProduct), PresenceType.Absent)))
            {
            return false;
            }
            return false;
        }

        /// <summary>
        /// Ignores members. The single registered member is an absence, and this class stores
        /// nothing for it, so only id is used.
        /// </summary>
        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new AnyNotTemplateProductDescription(id);
        }
    }
}
