/*
 * Describes a specification view by its view path and an optional list of document filters,
 * handing the shared descriptions map that two-member shape and a factory. NeedRebuild reports
 * staleness only for the filter member.
 */
#nullable enable

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Eldeza.Bim.Descriptions {
	[GeneratedDescriptionImplementation]
	public sealed class SpecificationViewDescription : ViewDescriptionBase, ISpecificationViewDescription, IEquatable<SpecificationViewDescription>, INeedRebuildProvider {
		static SpecificationViewDescription() {
			// CreateFromMembers reads index 0 as the path and index 1 as the filters, matching
			// this order.
			GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(typeof(ISpecificationViewDescription), new ViewDescriptionInfo(new DescriptionMember[] {
				new DescriptionMember(typeof(IViewPath), PresenceType.Single),
				new DescriptionMember(typeof(IViewDocumentFilter), PresenceType.SingleOptional),
}, CreateFromMembers));
		}
		public SpecificationViewDescription(RepositoryObjectId id, Type viewType, IViewPath @ViewPath, IReadOnlyList<IViewDocumentFilter> @FilteringFamilies) : base(id, viewType) {
			this.ViewPath = ViewPath;
			this.FilteringFamilies = FilteringFamilies;
		}
		public IViewPath ViewPath { get; }
		public IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }
		public bool Equals(SpecificationViewDescription? other) {
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			// Filters must match in count and order, since SequenceEqual walks both lists in step.
			return
				Id.Equals(other.Id) &&
				ViewType == other.ViewType &&
				ViewPath.Equals(other.ViewPath) &&
				FilteringFamilies.SequenceEqual(other.FilteringFamilies);
		}
		public override bool Equals(object? obj) => Equals(obj as SpecificationViewDescription);
		public bool NeedRebuild(DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies) {
			if(member.Equals(new DescriptionMember(typeof(IViewPath), PresenceType.Single)))
				return false;
			// Any filter, resolved or stored, forces a rebuild. Zero resolved and zero stored
			// gives false, while one and one gives true without comparing ids.
			if(member.Equals(new DescriptionMember(typeof(IViewDocumentFilter), PresenceType.SingleOptional))) {
				if(typedFamilies.Count != 0 || FilteringFamilies.Count != 0)
					return true;
				return false;
			}
			return false;
		}
		/// <summary>
		/// Member 1, a list of family facades, is converted to IViewDocumentFilter entries for the
		/// filter list.
		/// </summary>
		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members) => new SpecificationViewDescription(id, viewType, (IViewPath)members[0], ((IReadOnlyList<IFamilyFacadeBase>)members[1]).Cast<IViewDocumentFilter>());
	}
}
