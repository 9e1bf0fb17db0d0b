/*
 * Describes a view by a required view path and an optional documentation-set position, handing the
 * shared descriptions map that member shape together with a factory. CreateFromMembers builds
 * instances from members in registration order, and NeedRebuild checks a newly resolved family set
 * for one member against the stored values.
 */
#nullable enable

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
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
	public sealed class ReferenceDocumentViewDescription : ViewDescriptionBase, IReferenceDocumentViewDescription, IEquatable<ReferenceDocumentViewDescription>, INeedRebuildProvider {
		static ReferenceDocumentViewDescription() {
			// The array order fixes the indexes CreateFromMembers reads: 0 is the path, 1 the
			// position.
			GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(typeof(IReferenceDocumentViewDescription), new ViewDescriptionInfo(new DescriptionMember[] {
				new DescriptionMember(typeof(IViewPath), PresenceType.Single),
				new DescriptionMember(typeof(IDocumentationSetViewPosition), PresenceType.SingleOptional),
}, CreateFromMembers));
		}
		public ReferenceDocumentViewDescription(RepositoryObjectId id, Type viewType, IViewPath @ViewPath, IDocumentationSetViewPosition? @DocumentationSetViewPosition) : base(id, viewType) {
			this.ViewPath = ViewPath;
			this.DocumentationSetViewPosition = DocumentationSetViewPosition;
		}
		public IViewPath ViewPath { get; }
		public IDocumentationSetViewPosition? DocumentationSetViewPosition { get; }
		public bool Equals(ReferenceDocumentViewDescription? other) {
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			// Two absent positions compare equal because object.Equals accepts nulls.
			return
				Id.Equals(other.Id) &&
				ViewType == other.ViewType &&
				ViewPath.Equals(other.ViewPath) &&
				object.Equals(DocumentationSetViewPosition, other.DocumentationSetViewPosition);
		}
		public override bool Equals(object? obj) => Equals(obj as ReferenceDocumentViewDescription);
		/// <summary>
		/// The path never asks for a rebuild. For the position only the count is checked: a stored
		/// position needs exactly one family and an absent one needs none. So a stored position
		/// with an empty set returns true, while one family returns false whatever its id. Unlisted
		/// members return false.
		/// </summary>
		public bool NeedRebuild(DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies) {
			if(member.Equals(new DescriptionMember(typeof(IViewPath), PresenceType.Single)))
				return false;
			if(member.Equals(new DescriptionMember(typeof(IDocumentationSetViewPosition), PresenceType.SingleOptional))) {
				if(DocumentationSetViewPosition is not null && typedFamilies.Count != 1)
					return true;
				if(DocumentationSetViewPosition is null && typedFamilies.Count != 0)
					return true;
				return false;
			}
			return false;
		}
		/// <summary>
		/// Member 1 arrives as a list of family facades and is narrowed to one position, or null.
		/// </summary>
		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members) => new ReferenceDocumentViewDescription(id, viewType, (IViewPath)members[0], ((IReadOnlyList<IFamilyFacadeBase>)members[1]).FirstOrDefault<IDocumentationSetViewPosition>());
	}
}
