/*
 * Describes a view tied to a main set document and an optional position in the documentation set.
 * The static constructor registers two ordered members and a factory that builds an immutable
 * instance from resolved values. Equality compares the id, the view type and both members. In
 * NeedRebuild only the position can request a rebuild.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using Eldeza.ModelsRepository.BasicData.Documentation;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions {
	/// <summary>
	/// Вид для документации основного комплекта
	/// </summary>
	[GeneratedDescriptionImplementation]
	public sealed class MainSetDocumentViewDescription : ViewDescriptionBase, IMainSetDocumentViewDescription, IViewDescription, IEquatable<MainSetDocumentViewDescription>, INeedRebuildProvider {
		static MainSetDocumentViewDescription() {
			GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription( typeof(IMainSetDocumentViewDescription),
				new ViewDescriptionInfo( new DescriptionMember[]
					{ new DescriptionMember( typeof(IMainSetDocument), PresenceType.Mandatory ),
						new DescriptionMember( typeof(IDocumentationSetViewPosition), PresenceType.Optional ) },
					CreateFromMembers ) );
		}
		
		public MainSetDocumentViewDescription(RepositoryObjectId id,
				Type viewType,
				IMainSetDocument MainSetDocument,
				IDocumentationSetViewPosition DocumentationSetViewPosition ) : base( id, viewType ) {
			this.MainSetDocument = MainSetDocument;
			this.DocumentationSetViewPosition = DocumentationSetViewPosition;
		}
		
		public IMainSetDocument MainSetDocument { get; }
		
		public IDocumentationSetViewPosition DocumentationSetViewPosition { get; }
		
		public bool Equals(MainSetDocumentViewDescription other) {
			if( other == null )
				return false;
			if( ReferenceEquals(this, other) )
				return true;
			if( GetType() != other.GetType() )
				return false;
			// The document is compared through its own Equals; the optional position uses static
			// object.Equals, so two nulls count as equal.
			return this.Id.Equals(other.Id) && this.ViewType == other.ViewType && this.MainSetDocument.Equals(other.MainSetDocument) && Equals(this.DocumentationSetViewPosition, other.DocumentationSetViewPosition);
		}
		
		public override bool Equals(object obj) {
			return Equals(obj as MainSetDocumentViewDescription);
		}
		
		public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies) {
			// The document never triggers a rebuild here, whatever families are found for it.
			if( member.Equals(new DescriptionMember(typeof(IMainSetDocument), PresenceType.Mandatory)) ) {
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(IDocumentationSetViewPosition), PresenceType.Optional)) ) {
				// Only presence matters: a stored position needs exactly one family and a missing
				// one needs none. For example, a stored position with an empty set gives true.
				if( this.DocumentationSetViewPosition != null && typedFamilies.Count != 1 )
					return true;
				if( this.DocumentationSetViewPosition == null && typedFamilies.Count != 0 )
					return true;
				return false;
			}
			return false;
		}
		
		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members) {
			// Slot 0 is cast straight to IMainSetDocument rather than read as an (Id, Type) pair;
			// slot 1 is a facade list reduced through FirstOrDefault to the optional position.
			return new MainSetDocumentViewDescription(id, viewType, ((IMainSetDocument)members[0]), FamilyFacadeExtensions.FirstOrDefault<IDocumentationSetViewPosition>((IReadOnlyList<IFamilyFacadeBase>)members[1]));
		}
	}
}
