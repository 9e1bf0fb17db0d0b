/*
 * Describes a product that carries one present documentation set object. The static constructor
 * registers IDocumentationSetProductDescription with a single Present IDocumentationSet member.
 * Its factory casts the first member straight to IDocumentationSet. The instance keeps that object
 * and compares equal on id plus the set's own Equals. It reports no rebuild for any member.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class DocumentationSetProductDescription : ProductDescriptionBase, IDocumentationSetProductDescription, IEquatable<DocumentationSetProductDescription>, INeedRebuildProvider
    {
        public DocumentationSetProductDescription(RepositoryObjectId id, IDocumentationSet DocumentationSet) : base(id)
        {
            this.DocumentationSet = DocumentationSet;
        }

        public IDocumentationSet DocumentationSet { get; }


        static DocumentationSetProductDescription()
        {
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IDocumentationSetProductDescription), new ProductDescriptionInfo(new[] { new DescriptionMember(typeof(IDocumentationSet), PresenceType.Present) }, CreateFromMembers));
    }

        public bool Equals(DocumentationSetProductDescription other)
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
            // Equals is called on this instance's DocumentationSet, so a null value on this side
            // throws NullReferenceException instead of returning false.
            return Id.Equals(other.Id) && DocumentationSet.Equals(other.DocumentationSet);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DocumentationSetProductDescription);
        }

        /// <summary>
        /// Returns false for every member, including the registered Present IDocumentationSet
        /// member.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member
            , ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IDocumentationSet), PresenceType.Present)))
            {
            return false;
            }
            return false;
        }

        /// <summary>
        /// For a Present member, members[0] must be the IDocumentationSet object itself, unlike the
        /// (FamilyId, Type) tuple read for the Selected member in DocumentationSetDescription. Any
        /// other type makes the cast throw.
        /// </summary>
        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new DocumentationSetProductDescription(id, (IDocumentationSet)members[0]);
        }
    }
}
