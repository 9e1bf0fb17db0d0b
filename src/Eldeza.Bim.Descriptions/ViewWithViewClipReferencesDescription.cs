/*
 * Implements IViewWithViewClipReferencesDescription as an immutable view description that holds a
 * list of view clip references. The static constructor registers the interface with one Maybe
 * member and the CreateFromMembers factory in GeneratedDescriptionsMap, and runs the first time
 * the class is touched. The factory builds instances from the members list by position. Equals
 * compares id, view type and the ordered reference list. NeedRebuild returns false for the
 * reference member only when no families were found and no references are held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ViewWithViewClipReferencesDescription : ViewDescriptionBase,
                                                                IViewWithViewClipReferencesDescription,
                                                                IViewDescription,
                                                                IEquatable<ViewWithViewClipReferencesDescription>,
                                                                INeedRebuildProvider
    {
        static ViewWithViewClipReferencesDescription()
        {
            // With this single entry, the clip references always arrive as members[0] in
            // CreateFromMembers.
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(
                                                              typeof(IViewWithViewClipReferencesDescription),
                                                              new ViewDescriptionInfo(new[]
                                                                                      {
                                                                                          new DescriptionMember(typeof(IViewClipReference),
                                                                                                                PresenceType.Maybe),
                                                                                      },
                                                                                      CreateFromMembers));
        }

        public ViewWithViewClipReferencesDescription(
            RepositoryObjectId id,
            Type viewType,
            IReadOnlyList<IViewClipReference> ViewClipReferences) : base(id,
                                                                         viewType)
        {
            this.ViewClipReferences = ViewClipReferences;
        }

        /// <summary>
        /// Stored by the constructor with no null check; Equals and NeedRebuild read it directly,
        /// so callers must pass a list, possibly empty.
        /// </summary>
        public IReadOnlyList<IViewClipReference> ViewClipReferences { get; }

        public bool Equals(ViewWithViewClipReferencesDescription other)
        {
            if(other is null) return false;
            if(ReferenceEquals(this,
                               other)) return true;
            // SequenceEqual compares entries pairwise in order, so [A, B] and [B, A] are unequal.
            return GetType() == other.GetType() &&
                   Id.Equals(other.Id) &&
                   ViewType == other.ViewType &&
                   ViewClipReferences.SequenceEqual(other.ViewClipReferences);
        }

        public override bool Equals(object obj) { return Equals(obj as ViewWithViewClipReferencesDescription); }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            if(member.Equals(new(typeof(IViewClipReference),
                                 PresenceType.Maybe)))
            {
                // Which families were found is not compared, only whether either side has any: 1
                // found with 1 held gives true, 0 with 0 gives false.
                return typedFamilies.Count is not 0 || ViewClipReferences.Count is not 0;
            }

            // Members other than the clip reference member yield false.
            return default;
        }

        /// <summary>
        /// The explicit cast of members[0] to IReadOnlyList&lt;IFamilyFacadeBase&gt; throws
        /// InvalidCastException on any other shape; its entries are passed on typed as
        /// IViewClipReference.
        /// </summary>
        private static IViewDescription CreateFromMembers(
            RepositoryObjectId id,
            Type viewType,
            IReadOnlyList<object> members) { return new ViewWithViewClipReferencesDescription(id, viewType, ((IReadOnlyList<IFamilyFacadeBase>)members[0]).Cast<IViewClipReference>()); }
    }
}
