/*
 * Describes a view by any number of clip references plus exactly one path. The static constructor
 * registers a Many member for IViewClipReference and a RequiredSingle member for IViewPath,
 * together with a positional factory, under IViewWithClipReferencesAndPathDescription. Equality
 * compares the clip references in order. NeedRebuild asks for a rebuild of the clip-reference
 * member unless both sides are empty, and never asks for one because of the path.
 */
namespace Eldeza.Bim.Descriptions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.BasicData.ViewReferences;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
    using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
    using Prisarix.Collections.WriteProtected.ReadOnly.Set;

    /// <summary>
    ///     Описание вида, описывающего путь
    /// </summary>
    [GeneratedDescriptionImplementationAttribute]
    public sealed class ViewWithClipReferencesAndPathDescription : ViewDescriptionBase,
        IViewWithClipReferencesAndPathDescription, IEquatable<ViewWithClipReferencesAndPathDescription>,
        INeedRebuildProvider
    {
        static ViewWithClipReferencesAndPathDescription()
        {
            // Slot 0 holds the clip references and slot 1 holds the path. CreateFromMembers reads
            // them in this order.
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(
                typeof(IViewWithClipReferencesAndPathDescription),
                new ViewDescriptionInfo(
                    new DescriptionMember[]
                    {
                        new(typeof(IViewClipReference), PresenceType.Many), new(typeof(IViewPath), PresenceType.RequiredSingle)
                    },
                    CreateFromMembers));
        }

        /// <inheritdoc />
        public ViewWithClipReferencesAndPathDescription(RepositoryObjectId id, Type viewType,
            IReadOnlyList<IViewClipReference> ViewClipReferences, IViewPath Path) : base(id, viewType)
        {
            this.ViewClipReferences = ViewClipReferences;
            this.Path = Path;
        }

        /// <inheritdoc />
        public IReadOnlyList<IViewClipReference> ViewClipReferences { get; }

        /// <inheritdoc />
        public IViewPath Path { get; }

        /// <inheritdoc />
        public bool Equals(ViewWithClipReferencesAndPathDescription? other)
        {
            if (other is null)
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

            // SequenceEqual depends on order, so the same clip references in a different order
            // make two descriptions unequal.
            return Id.Equals(other.Id) && ViewType == other.ViewType &&
                   ViewClipReferences.SequenceEqual(other.ViewClipReferences) && Path.Equals(other.Path);
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            // Null or any other type becomes null after the as cast and compares unequal.
            return Equals(obj as ViewWithClipReferencesAndPathDescription);
        }

        /// <inheritdoc />
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IViewClipReference), PresenceType.Many)))
            {
                // Only an empty incoming set together with an empty stored list returns false. For
                // example, 0 incoming families and 2 stored references returns true, and so does 1
                // family with 0 references.
                if (typedFamilies.Count != 0 || ViewClipReferences.Count != 0)
                {
                    return true;
                }

                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(IViewPath), PresenceType.RequiredSingle)))
            {
                // A change in the path's family set never triggers a rebuild of this description.
                return false;
            }

            return false;
        }

        private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType,
            IReadOnlyList<object> members)
        {
            // members[0] must be a list of IFamilyFacadeBase and members[1] an IViewPath.
            // Otherwise the casts throw InvalidCastException.
            return new ViewWithClipReferencesAndPathDescription(id, viewType,
                FamilyFacadeExtensions.Cast<IViewClipReference>((IReadOnlyList<IFamilyFacadeBase>)members[0]),
                (IViewPath)members[1]);
        }
    }
}
