/*
 * Describes a view by its current DWG view template plus two lists of product instances excluded
 * from leaders and from graphic symbols. The static constructor registers three ordered members
 * and a factory that turns resolved member values into an immutable instance. Equality compares
 * the id, the view type, the template presence and both lists in order. NeedRebuild checks one
 * member at a time against the families currently found for it.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using System.Linq;

namespace Eldeza.Bim.Descriptions {
	/// <summary>
	/// Описание черных списков для шаблона вида
	/// </summary>
	[GeneratedDescriptionImplementation]
	public sealed class DwgViewBlacklistsForViewTemplateDescription : ViewDescriptionBase, IDwgViewBlacklistsForViewTemplateDescription, IViewDescription, IEquatable<DwgViewBlacklistsForViewTemplateDescription>, INeedRebuildProvider {
		/// <summary>
		/// The array order defines the slot indexes CreateFromMembers reads: template first, leader
		/// exclusions second, graphic symbol exclusions third.
		/// </summary>
		static DwgViewBlacklistsForViewTemplateDescription() {
			GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription( typeof(IDwgViewBlacklistsForViewTemplateDescription),
				new ViewDescriptionInfo( new DescriptionMember[]
					{ new DescriptionMember( typeof(ICurrentDwgViewTemplate), PresenceType.Mandatory ),
						new DescriptionMember( typeof(IProductInstanceExcludeFromApplyingLeadersByViewTemplate), PresenceType.Optional ),
						new DescriptionMember( typeof(IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate), PresenceType.Optional ) },
					CreateFromMembers ) );
		}
		
		/// <summary>
		/// Both exclusion lists must be non-null, since NeedRebuild reads their Count; empty lists
		/// mean no exclusions.
		/// </summary>
		public DwgViewBlacklistsForViewTemplateDescription(RepositoryObjectId id,
				Type viewType,
				Presence<ICurrentDwgViewTemplate> CurrentDwgViewTemplatePresence,
				IReadOnlyList<IProductInstanceExcludeFromApplyingLeadersByViewTemplate> ProductInstanceExcludeFromApplyingLeadersByViewTemplates,
				IReadOnlyList<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate> ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates ) : base( id, viewType ) {
			this.CurrentDwgViewTemplatePresence = CurrentDwgViewTemplatePresence;
			this.ProductInstanceExcludeFromApplyingLeadersByViewTemplates = ProductInstanceExcludeFromApplyingLeadersByViewTemplates;
			this.ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates = ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates;
		}
		
		public Presence<ICurrentDwgViewTemplate> CurrentDwgViewTemplatePresence { get; }
		
		public IReadOnlyList<IProductInstanceExcludeFromApplyingLeadersByViewTemplate> ProductInstanceExcludeFromApplyingLeadersByViewTemplates { get; }
		
		public IReadOnlyList<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate> ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates { get; }
		
		public bool Equals(DwgViewBlacklistsForViewTemplateDescription other) {
			if( other == null )
				return false;
			if( ReferenceEquals(this, other) )
				return true;
			if( GetType() != other.GetType() )
				return false;
			// SequenceEqual makes order significant, so the same exclusions listed in another
			// order compare unequal.
			return this.Id.Equals(other.Id) && this.ViewType == other.ViewType && this.CurrentDwgViewTemplatePresence.Equals(other.CurrentDwgViewTemplatePresence) && Enumerable.SequenceEqual(this.ProductInstanceExcludeFromApplyingLeadersByViewTemplates, other.ProductInstanceExcludeFromApplyingLeadersByViewTemplates) && Enumerable.SequenceEqual(this.ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates, other.ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates);
		}
		
		public override bool Equals(object obj) {
			return Equals(obj as DwgViewBlacklistsForViewTemplateDescription);
		}
		
		public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies) {
			// The template must resolve to exactly one family with the stored Id. For example,
			// {(T1, X)} against a stored T1 gives false, while {} or {(T1, X), (T2, Y)} give true.
			// The Type part is ignored.
			if( member.Equals(new DescriptionMember(typeof(ICurrentDwgViewTemplate), PresenceType.Mandatory)) ) {
				if( typedFamilies.Count != 1 )
					return true;
				var _as = typedFamilies.Single();
				if( this.CurrentDwgViewTemplatePresence.Id != _as.Id )
					return true;
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(IProductInstanceExcludeFromApplyingLeadersByViewTemplate), PresenceType.Optional)) ) {
				// The lists are never compared item by item: either side being non-empty requests
				// a rebuild. For example, a stored empty list against an empty set is the only
				// case giving false.
				if( typedFamilies.Count != 0 || this.ProductInstanceExcludeFromApplyingLeadersByViewTemplates.Count != 0 )
					return true;
				return false;
			}
			else if( member.Equals(new DescriptionMember(typeof(IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate), PresenceType.Optional)) ) {
				// Same rule for the graphic symbol exclusions.
				if( typedFamilies.Count != 0 || this.ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates.Count != 0 )
					return true;
				return false;
			}
			// Members not registered by this type never request a rebuild.
			return false;
		}
		
		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members) {
			// Slot 0 is an (Id, Type) pair wrapped into a Presence; slots 1 and 2 are facade lists
			// cast as a whole to the two exclusion types.
			return new DwgViewBlacklistsForViewTemplateDescription(id, viewType, new Presence<ICurrentDwgViewTemplate>((((FamilyId Id, Type Type))members[0]).Id, (((FamilyId Id, Type Type))members[0]).Type), FamilyFacadeExtensions.Cast<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>(((IReadOnlyList<IFamilyFacadeBase>)members[1])), FamilyFacadeExtensions.Cast<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>(((IReadOnlyList<IFamilyFacadeBase>)members[2])));
		}
	}
}
