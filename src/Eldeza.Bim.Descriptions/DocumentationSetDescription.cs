/*
 * Describes a product tied to one selected documentation set family. The static constructor
 * registers IDocumentationSetDescription with a single Selected IDocumentationSet member. Its
 * factory turns that member's (familyId, itemType) tuple into a Presence. Equality needs an equal
 * id and an equal presence. NeedRebuild compares the stored presence's family id with the typed
 * families now reported for that member, and asks for a rebuild when they no longer match one to
 * one.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class DocumentationSetDescription : ProductDescriptionBase, IDocumentationSetDescription, IEquatable<DocumentationSetDescription>, INeedRebuildProvider
    {
        /// <summary>
        /// The parameter has the same name as the property, so this. is needed to assign the
        /// property rather than the parameter.
        /// </summary>
        public DocumentationSetDescription(RepositoryObjectId id, Presence<IDocumentationSet> DocumentationSetPresence) : base(id)
        {
            this.DocumentationSetPresence = DocumentationSetPresence;
        }

        public Presence<IDocumentationSet> DocumentationSetPresence { get; }


        static DocumentationSetDescription()
        {
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IDocumentationSetDescription), new ProductDescriptionInfo(new[] { new DescriptionMember(typeof(IDocumentationSet), PresenceType.Selected) }, CreateFromMembers));
    }

        public bool Equals(DocumentationSetDescription other)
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
            return Id.Equals(other.Id) && DocumentationSetPresence.Equals(other.DocumentationSetPresence);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DocumentationSetDescription);
        }

        /// <summary>
        /// Example: with a stored Id of F1, the set {(F1, T)} gives false and {(F2, T)} gives true.
        /// An empty set, or {(F1, T), (F2, T)}, gives true because Count is not 1. Any other member
        /// gives false.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member
            , ReadOnlySet<(FamilyId familyId, Type itemType)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IDocumentationSet), PresenceType.Selected)))
            {
            // This Count test has to come before Single, which throws when the set does not hold
            // exactly one element.
            if (typedFamilies.Count != 1)
            {
            return true;
            }
            var checkVariable = typedFamilies.Single();
            if (DocumentationSetPresence.Id != checkVariable.familyId)
            {
            return true;
            }
            return false;
            }
            return false;
        }

        /// <summary>
        /// members[0] must be a (FamilyId, Type) tuple, otherwise the cast throws
        /// InvalidCastException. An empty list throws on the index.
        /// </summary>
        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new DocumentationSetDescription(id, new Presence<IDocumentationSet>((((FamilyId familyId, Type itemType))members[0]).familyId, (((FamilyId familyId, Type itemType))members[0]).itemType));
        }
    }
}
