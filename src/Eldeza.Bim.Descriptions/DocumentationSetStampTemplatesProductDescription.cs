/*
 * Describes a product that carries the stamp templates of a documentation set. The static
 * constructor registers IDocumentationSetStampTemplatesProductDescription with a single Present
 * IDocumentationSetStampTemplates member. Its factory casts the first member to that interface.
 * The instance keeps the templates object and compares equal on id plus that object's own Equals.
 * NeedRebuild answers false for every member.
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
    public sealed class DocumentationSetStampTemplatesProductDescription : ProductDescriptionBase, IDocumentationSetStampTemplatesProductDescription, IEquatable<DocumentationSetStampTemplatesProductDescription>, INeedRebuildProvider
    {
        /// <summary>
        /// Templates is stored without a null check, so a null passed here is only noticed later,
        /// when Equals dereferences it.
        /// </summary>
        public DocumentationSetStampTemplatesProductDescription(RepositoryObjectId id, IDocumentationSetStampTemplates Templates) : base(id)
        {
            this.Templates = Templates;
        }

        public IDocumentationSetStampTemplates Templates { get; }


        static DocumentationSetStampTemplatesProductDescription()
        {
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IDocumentationSetStampTemplatesProductDescription), new ProductDescriptionInfo(new[] { new DescriptionMember(typeof(IDocumentationSetStampTemplates), PresenceType.Present) }, CreateFromMembers));
    }

        public bool Equals(DocumentationSetStampTemplatesProductDescription other)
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
            // Both the id and the Templates value must match. Templates.Equals decides the second
            // part, and it throws if this side holds null.
            return Id.Equals(other.Id) && Templates.Equals(other.Templates);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DocumentationSetStampTemplatesProductDescription);
        }

        /// <summary>
        /// Returns false whatever member or typed family set is passed, including the registered
        /// Present IDocumentationSetStampTemplates member.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member
            , ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IDocumentationSetStampTemplates), PresenceType.Present)))
            {
            return false;
            }
            return false;
        }

        /// <summary>
        /// Reads only members[0]. An empty list throws on the index, and a value of another type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new DocumentationSetStampTemplatesProductDescription(id, (IDocumentationSetStampTemplates)members[0]);
        }
    }
}
