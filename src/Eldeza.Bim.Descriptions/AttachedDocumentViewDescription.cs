/*
 * Describes a view built over one required attached document and at most one documentation set
 * view position. The static constructor registers the interface with two members in a fixed order,
 * the required document first and then the multiple-presence position, and CreateFromMembers reads
 * the member list by those same indexes. NeedRebuild compares the families now reported for a
 * member with the value held here to decide whether this description no longer matches.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Documentation;




namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class AttachedDocumentViewDescription : ViewDescriptionBase, IAttachedDocumentViewDescription, IEquatable<AttachedDocumentViewDescription>, INeedRebuildProvider
    {
        public AttachedDocumentViewDescription(RepositoryObjectId id, Type viewType, IAttachedDocument AttachedDocument, IDocumentationSetViewPosition? DocumentationSetViewPosition)
            : base(id, viewType)
        {
            this.AttachedDocument = AttachedDocument;
            this.DocumentationSetViewPosition = DocumentationSetViewPosition;
        }

        public IAttachedDocument AttachedDocument { get; }
        public IDocumentationSetViewPosition? DocumentationSetViewPosition { get; }
        static AttachedDocumentViewDescription()
        {
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(typeof(IAttachedDocumentViewDescription),new ViewDescriptionInfo(new[] { new DescriptionMember(typeof(IAttachedDocument), PresenceType.Required), new DescriptionMember(typeof(IDocumentationSetViewPosition), PresenceType.Multiple) }, CreateFromMembers));

        }

        public bool Equals(AttachedDocumentViewDescription other)
        {
            if (other is null)
                return false;
            
            if (ReferenceEquals(this, other))
                return true;
            
            if (GetType() != other.GetType())
                return false;

            // The nullable position goes through the static object.Equals, so two null positions
            // count as equal and a null on only one side counts as different.
            return  Id.Equals(other.Id) && ViewType == other.ViewType && AttachedDocument.Equals(other.AttachedDocument) && Equals(DocumentationSetViewPosition, other.DocumentationSetViewPosition);
        }

        public override bool Equals(object obj) => Equals(obj as AttachedDocumentViewDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            // Changes reported for the required document member never trigger a rebuild.
            if(member.Equals(new DescriptionMember(typeof(IAttachedDocument), PresenceType.Required)))
            {
                return false;
            }
            if(member.Equals(new DescriptionMember(typeof(IDocumentationSetViewPosition), PresenceType.Multiple)))
            {
                // A held position matches only a set of exactly one family, so holding a position
                // while 0 or 2 families are reported returns true.
                if(DocumentationSetViewPosition!=null && typedFamilies.Count!= 1 )
                {
                    return true;
                }
                // With no position held, any non-empty set, even a single family, means the held
                // null no longer matches.
                if(DocumentationSetViewPosition==null && typedFamilies.Count!=0 )
                {
                    return true;
                } 
                return false;
           }
            return false;
        }
        static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members)
        {
            // members[0] is cast straight to the document; the position comes from the family list
            // at members[1] through FirstOrDefault, so at most one position is stored.
            return new AttachedDocumentViewDescription(id, viewType, (IAttachedDocument)members[0],((IReadOnlyList<IFamilyFacadeBase>)members[1]).FirstOrDefault<IDocumentationSetViewPosition>()!);
        }
    }
}
