/*
 * Implements IViewWithTemplateLeaderReferencesDescription as an immutable view description that
 * holds a list of template leader references. The static constructor registers the interface in
 * GeneratedDescriptionsMap with one Maybe member and the CreateFromMembers factory; by C# rules it
 * runs when the class is first touched. The factory builds an instance from the member values in
 * registered order. Equals compares id, view type and the reference sequence. NeedRebuild answers
 * true for the reference member whenever either the found families or the held references are
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ViewWithTemplateLeaderReferencesDescription : ViewDescriptionBase,
                                                                      IViewWithTemplateLeaderReferencesDescription,
                                                                      IViewDescription,
                                                                      IEquatable<ViewWithTemplateLeaderReferencesDescription>,
                                                                      INeedRebuildProvider
    {
        static ViewWithTemplateLeaderReferencesDescription()
        {
            // The single registered member is what CreateFromMembers later reads as members[0].
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(
                                                              typeof(IViewWithTemplateLeaderReferencesDescription),
                                                              new ViewDescriptionInfo(new[]
                                                                                      {
                                                                                          new DescriptionMember(typeof(ITemplateLeaderReference),
                                                                                                                PresenceType.Maybe),
                                                                                      },
                                                                                      CreateFromMembers));
        }

        public ViewWithTemplateLeaderReferencesDescription(
            RepositoryObjectId id,
            Type viewType,
            IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences) : base(id,
                                                                                     viewType)
        {
            this.TemplateLeaderReferences = TemplateLeaderReferences;
        }

        /// <summary>
        /// Assigned by the constructor without a null check; Equals and NeedRebuild read its
        /// elements and Count, so it must not be null.
        /// </summary>
        public IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences { get; }

        public bool Equals(ViewWithTemplateLeaderReferencesDescription other)
        {
            if(other is null) return false;
            if(ReferenceEquals(this,
                               other)) return true;
            // References are compared element by element in order; a reordered list with the same
            // entries makes two descriptions unequal.
            return GetType() == other.GetType() &&
                   Id.Equals(other.Id) &&
                   ViewType == other.ViewType &&
                   TemplateLeaderReferences.SequenceEqual(other.TemplateLeaderReferences);
        }

        public override bool Equals(object obj) { return Equals(obj as ViewWithTemplateLeaderReferencesDescription); }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // Only counts matter: 0 found with 0 held gives false, and 3 found with 3 held still
            // gives true, because any non-empty side triggers.
            if(member.Equals(new(typeof(ITemplateLeaderReference),
                                 PresenceType.Maybe)))
            {
                return typedFamilies.Count is not 0 || TemplateLeaderReferences.Count is not 0;
            }

            // Any other member yields false.
            return default;
        }

        /// <summary>
        /// members[0] must be an IReadOnlyList&lt;IFamilyFacadeBase&gt;, or the explicit cast
        /// throws InvalidCastException; its entries are passed on typed as
        /// ITemplateLeaderReference.
        /// </summary>
        private static IViewDescription CreateFromMembers(
            RepositoryObjectId id,
            Type viewType,
            IReadOnlyList<object> members) { return new ViewWithTemplateLeaderReferencesDescription(id, viewType, ((IReadOnlyList<IFamilyFacadeBase>)members[0]).Cast<ITemplateLeaderReference>()); }
    }
}
