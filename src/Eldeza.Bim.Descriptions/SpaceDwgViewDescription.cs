/*
 * Describes a space DWG view by a view path, optional document filters, general and space-specific
 * DWG parameters and optional isometric parameters, handing the shared descriptions map that
 * five-member shape and its factory. CreateFromMembers rebuilds an instance from members in
 * registration order and Equals compares every stored value. NeedRebuild decides per member
 * whether a newly resolved family set makes this description stale; only the filter and isometric
 * members can answer yes.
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
	public sealed class SpaceDwgViewDescription : ViewDescriptionBase, ISpaceDwgViewDescription, IEquatable<SpaceDwgViewDescription>, INeedRebuildProvider {
		static SpaceDwgViewDescription() {
			// Indexes 0 to 4 in CreateFromMembers follow this array's order, so reordering it
			// shifts every cast.
			GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(typeof(ISpaceDwgViewDescription), new ViewDescriptionInfo(new DescriptionMember[] {
				new DescriptionMember(typeof(IViewPath), PresenceType.Single),
				new DescriptionMember(typeof(IViewDocumentFilter), PresenceType.SingleOptional),
				new DescriptionMember(typeof(IDwgViewParameters), PresenceType.Single),
				new DescriptionMember(typeof(ISpaceDwgViewParameters), PresenceType.Single),
				new DescriptionMember(typeof(IIsometricDwgViewParameters), PresenceType.SingleOptional),
}, CreateFromMembers));
		}
		public SpaceDwgViewDescription(RepositoryObjectId id, Type viewType, IViewPath @ViewPath, IReadOnlyList<IViewDocumentFilter> @FilteringFamilies, IDwgViewParameters @DwgViewParameters, ISpaceDwgViewParameters @SpaceDwgViewParameters, IIsometricDwgViewParameters? @IsometricDwgViewParameters) : base(id, viewType) {
			this.ViewPath = ViewPath;
			this.FilteringFamilies = FilteringFamilies;
			this.DwgViewParameters = DwgViewParameters;
			this.SpaceDwgViewParameters = SpaceDwgViewParameters;
			this.IsometricDwgViewParameters = IsometricDwgViewParameters;
		}
		public IViewPath ViewPath { get; }
		/// <summary>
		/// An empty list stands for no filter; NeedRebuild treats any non-empty list as stale.
		/// </summary>
		public IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }
		public IDwgViewParameters DwgViewParameters { get; }
		public ISpaceDwgViewParameters SpaceDwgViewParameters { get; }
		public IIsometricDwgViewParameters? IsometricDwgViewParameters { get; }
		public bool Equals(SpaceDwgViewDescription? other) {
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			// Filters are compared in order with SequenceEqual and the optional isometric
			// parameters with object.Equals, so two nulls are equal.
			return
				Id.Equals(other.Id) &&
				ViewType == other.ViewType &&
				ViewPath.Equals(other.ViewPath) &&
				FilteringFamilies.SequenceEqual(other.FilteringFamilies) &&
				DwgViewParameters.Equals(other.DwgViewParameters) &&
				SpaceDwgViewParameters.Equals(other.SpaceDwgViewParameters) &&
				object.Equals(IsometricDwgViewParameters, other.IsometricDwgViewParameters);
		}
		public override bool Equals(object? obj) => Equals(obj as SpaceDwgViewDescription);
		public bool NeedRebuild(DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies) {
			if(member.Equals(new DescriptionMember(typeof(IViewPath), PresenceType.Single)))
				return false;
			// Returns false only when both the resolved set and the stored filters are empty. Any
			// filter on either side returns true, even one stored filter matched by one resolved
			// family.
			if(member.Equals(new DescriptionMember(typeof(IViewDocumentFilter), PresenceType.SingleOptional))) {
				if(typedFamilies.Count != 0 || FilteringFamilies.Count != 0)
					return true;
				return false;
			}
			if(member.Equals(new DescriptionMember(typeof(IDwgViewParameters), PresenceType.Single)))
				return false;
			if(member.Equals(new DescriptionMember(typeof(ISpaceDwgViewParameters), PresenceType.Single)))
				return false;
			// Stored isometric parameters need exactly one family and absent ones need none; ids
			// are not compared.
			if(member.Equals(new DescriptionMember(typeof(IIsometricDwgViewParameters), PresenceType.SingleOptional))) {
				if(IsometricDwgViewParameters is not null && typedFamilies.Count != 1)
					return true;
				if(IsometricDwgViewParameters is null && typedFamilies.Count != 0)
					return true;
				return false;
			}
			return false;
		}
		/// <summary>
		/// Member 1 becomes the filter list and member 4 is narrowed to one isometric parameter set
		/// or null.
		/// </summary>
		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members) => new SpaceDwgViewDescription(id, viewType, (IViewPath)members[0], ((IReadOnlyList<IFamilyFacadeBase>)members[1]).Cast<IViewDocumentFilter>(), (IDwgViewParameters)members[2], (ISpaceDwgViewParameters)members[3], ((IReadOnlyList<IFamilyFacadeBase>)members[4]).FirstOrDefault<IIsometricDwgViewParameters>());
	}
}
