/*
 * Describes a view that depends on no family members: the static constructor registers the
 * IAnyViewDescription interface with an empty member array and a factory, so CreateFromMembers
 * needs only the repository id and view type. NeedRebuild never asks for a rebuild.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;




namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class AnyViewDescription : ViewDescriptionBase, IAnyViewDescription, IEquatable<AnyViewDescription>, INeedRebuildProvider
    {
        public AnyViewDescription(RepositoryObjectId id, Type viewType)
            : base(id, viewType)
        {
        }
        static AnyViewDescription()
        {
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(typeof(IAnyViewDescription),new ViewDescriptionInfo(new DescriptionMember[] { }, CreateFromMembers));

        }

        /// <summary>
        /// Two descriptions are equal only when both Id and ViewType match; with no members there
        /// is nothing else to compare.
        /// </summary>
        public bool Equals(AnyViewDescription other)
        {
            if (other is null)
                return false;
            
            if (ReferenceEquals(this, other))
                return true;
            
            if (GetType() != other.GetType())
                return false;

            return  Id.Equals(other.Id) && ViewType == other.ViewType;
        }

        public override bool Equals(object obj) => Equals(obj as AnyViewDescription);

        /// <summary>
        /// There are no members, so no reported member change can require a rebuild.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            return false;
        }
        static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members)
        {
            return new AnyViewDescription(id, viewType);
        }
    }
}
