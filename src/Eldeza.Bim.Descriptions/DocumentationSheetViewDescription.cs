/*
 * Holds the members that make up a documentation sheet view. The static constructor registers the
 * interface with an ordered list of seven members and the CreateFromMembers factory, which
 * receives resolved values in that same order and builds an immutable instance. Equality compares
 * the id, the view type and every member. NeedRebuild is asked about one member at a time, given
 * the families currently found for it, and answers whether the stored value no longer matches
 * them.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using Eldeza.ModelsRepository.BasicData.Documentation;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using System.Linq;

namespace Eldeza.Bim.Descriptions {
	/// <summary>
	/// Описание вида листа документации
	/// </summary>
	[GeneratedDescriptionImplementation]
	public sealed class DocumentationSheetViewDescription : ViewDescriptionBase, IDocumentationSheetViewDescription, ISpaceDwgViewDescription, IViewDescription, IEquatable<DocumentationSheetViewDescription>, INeedRebuildProvider {
		/// <summary>
		/// Runs once, the first time the type is touched. The order of this array fixes the indexes
		/// CreateFromMembers reads, so adding or reordering a member means changing both places.
		/// </summary>
		static DocumentationSheetViewDescription() {
			GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription( typeof(IDocumentationSheetViewDescription),
				new ViewDescriptionInfo( new DescriptionMember[]
					{ new DescriptionMember( typeof(IDocumentationSheet), PresenceType.Mandatory ),
						new DescriptionMember( typeof(IDocumentationSetViewPosition), PresenceType.Optional ),
						new DescriptionMember( typeof(IViewPath), PresenceType.Mandatory ),
						new DescriptionMember( typeof(IViewDocumentFilter), PresenceType.Optional ),
						new DescriptionMember( typeof(IDwgViewParameters), PresenceType.Mandatory ),
						new DescriptionMember( typeof(ISpaceDwgViewParameters), PresenceType.Mandatory ),
						new DescriptionMember( typeof(IIsometricDwgViewParameters), PresenceType.Optional ) },
					CreateFromMembers ) );
		}
		
		/// <summary>
		/// Arguments are stored as given. Optional single members are null when absent, and
		/// NeedRebuild reads FilteringFamilies.Count, so the filter list must be a list, possibly
		/// empty, never null.
		/// </summary>
		public DocumentationSheetViewDescription(RepositoryObjectId id,
				Type viewType,
				Presence<IDocumentationSheet> DocumentationSheetPresence,
				IDocumentationSetViewPosition DocumentationSetViewPosition,
				IViewPath ViewPath,
				IReadOnlyList<IViewDocumentFilter> FilteringFamilies,
				IDwgViewParameters DwgViewParameters,
				ISpaceDwgViewParameters SpaceDwgViewParameters,
				IIsometricDwgViewParameters IsometricDwgViewParameters ) : base( id, viewType ) {
			this.DocumentationSheetPresence = DocumentationSheetPresence;
			this.DocumentationSetViewPosition = DocumentationSetViewPosition;
			this.ViewPath = ViewPath;
			this.FilteringFamilies = FilteringFamilies;
			this.DwgViewParameters = DwgViewParameters;
			this.SpaceDwgViewParameters = SpaceDwgViewParameters;
			this.IsometricDwgViewParameters = IsometricDwgViewParameters;
		}
		
		public Presence<IDocumentationSheet> DocumentationSheetPresence { get; }
		
		public IDocumentationSetViewPosition DocumentationSetViewPosition { get; }
		
		public IViewPath ViewPath { get; }
		
		public IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }
		
		public IDwgViewParameters DwgViewParameters { get; }
		
		public ISpaceDwgViewParameters SpaceDwgViewParameters { get; }
		
		public IIsometricDwgViewParameters IsometricDwgViewParameters { get; }
		
		public bool Equals(DocumentationSheetViewDescription other) {
			if( other == null )
				return false;
			if( ReferenceEquals(this, other) )
				return true;
			if( GetType() != other.GetType() )
				return false;
			// Optional single members go through static object.Equals, so two nulls count as
			// equal. FilteringFamilies must match element by element in the same order, so the
			// same filters in another order make the descriptions unequal.
			return this.Id.Equals(other.Id) && this.ViewType == other.ViewType && this.DocumentationSheetPresence.Equals(other.DocumentationSheetPresence) && Equals(this.DocumentationSetViewPosition, other.DocumentationSetViewPosition) && this.ViewPath.Equals(other.ViewPath) && Enumerable.SequenceEqual(this.FilteringFamilies, other.FilteringFamilies) && this.DwgViewParameters.Equals(other.DwgViewParameters) && this.SpaceDwgViewParameters.Equals(other.SpaceDwgViewParameters) && Equals(this.IsometricDwgViewParameters, other.IsometricDwgViewParameters);
		}
		
		public override bool Equals(object obj) {
			return Equals(obj as DocumentationSheetViewDescription);
		}
		
		/// <summary>
		/// typedFamilies holds the families currently found for the given member. The result is
		/// true when the stored value can no longer stand for them, and false for members that are
		/// not compared and for members not registered here.
		/// </summary>
		public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies) {
			if( member.Equals(new DescriptionMember(typeof(IDocumentationSheet), PresenceType.Mandatory)) ) {
				// The mandatory sheet must resolve to exactly one family with the stored Id. For
				// example, a set {(F1, T)} against a stored F1 gives false, while an empty set,
				// two entries or F2 give true. The Type part is not compared.
				if( typedFamilies.Count != 1 )
					return true;
				var _as = typedFamilies.Single();
				if( this.DocumentationSheetPresence.Id != _as.Id )
					return true;
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(IDocumentationSetViewPosition), PresenceType.Optional)) ) {
				// Only presence is checked: a stored position needs exactly one family and a
				// missing one needs none, so a single entry naming a different family still gives
				// false.
				if( this.DocumentationSetViewPosition != null && typedFamilies.Count != 1 )
					return true;
				if( this.DocumentationSetViewPosition == null && typedFamilies.Count != 0 )
					return true;
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(IViewPath), PresenceType.Mandatory)) ) {
				// The view path and the two DWG parameter members never trigger a rebuild here.
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(IViewDocumentFilter), PresenceType.Optional)) ) {
				// Any non-empty side forces a rebuild, even when both sides hold the same two
				// filters; only an empty stored list with an empty set skips it.
				if( typedFamilies.Count != 0 || this.FilteringFamilies.Count != 0 )
					return true;
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(IDwgViewParameters), PresenceType.Mandatory)) ) {
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(ISpaceDwgViewParameters), PresenceType.Mandatory)) ) {
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(IIsometricDwgViewParameters), PresenceType.Optional)) ) {
				// Same presence-only rule as the view position.
				if( this.IsometricDwgViewParameters != null && typedFamilies.Count != 1 )
					return true;
				if( this.IsometricDwgViewParameters == null && typedFamilies.Count != 0 )
					return true;
				return false;
			}
			return false;
		}
		
		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members) {
			// Slot 0 is an (Id, Type) pair wrapped into a Presence. Slots 1 and 6 are facade lists
			// passed through FirstOrDefault to get one optional value, and slot 3 is cast as a
			// whole list. Slots 2, 4 and 5 are cast directly and throw InvalidCastException if the
			// object is of another type.
			return new DocumentationSheetViewDescription(id, viewType, new Presence<IDocumentationSheet>((((FamilyId Id, Type Type))members[0]).Id, (((FamilyId Id, Type Type))members[0]).Type), FamilyFacadeExtensions.FirstOrDefault<IDocumentationSetViewPosition>((IReadOnlyList<IFamilyFacadeBase>)members[1]), ((IViewPath)members[2]), FamilyFacadeExtensions.Cast<IViewDocumentFilter>((IReadOnlyList<IFamilyFacadeBase>)members[3]), ((IDwgViewParameters)members[4]), ((ISpaceDwgViewParameters)members[5]), FamilyFacadeExtensions.FirstOrDefault<IIsometricDwgViewParameters>((IReadOnlyList<IFamilyFacadeBase>)members[6]));
		}
	}
}
