/*
 * Holds one product's related families in 22 fixed slots, can rebuild itself from resolved
 * repository members, and can report whether freshly resolved families no longer match what it
 * holds. The static constructor registers one DescriptionMember per slot under the
 * IProductDescriptionForCategorization interface, together with the CreateFromMembers factory. The
 * position of each entry in that array is the index CreateFromMembers reads from its members list,
 * and it is also the parameter position in the constructor. A caller resolves the members, builds
 * an instance through the factory, and later calls NeedRebuild once per member to check whether
 * that instance is stale. Equality compares the id and every slot, and list slots are compared in
 * order.
 */
#nullable enable
// ReSharper disable All
using System.Collections.Generic;
using System;
using System.Linq;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ProductCategorization.Data;

namespace Eldeza.Bim.Descriptions
{
	/// <summary>
	/// Each Dependency slot stores Presence values built from (FamilyId, Type) pairs, either as a
	/// list or as a single value. Each AdditionalFamily slot stores a family facade typed to its
	/// interface. Every property is get-only and is assigned once in the constructor, so the
	/// instance is not changed after it is built.
	/// </summary>
	[GeneratedDescriptionImplementation]
	public sealed class ProductDescriptionForCategorization : Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, Eldeza.Bim.Descriptions.IProductDescriptionForCategorization, System.IEquatable<Eldeza.Bim.Descriptions.ProductDescriptionForCategorization>, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider 
	{
		/// <summary>
		/// The parameter order mirrors the DescriptionMember array in the static constructor and
		/// the members indices 0 through 21 in CreateFromMembers. Reordering any one of the three
		/// without the other two would put a value into the wrong slot or make a cast fail. Only
		/// the id is passed to the base class.
		/// </summary>
		public ProductDescriptionForCategorization(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, 
			IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ITemplateProduct>> TemplateProductPresence, 
			Eldeza.ModelsRepository.BasicData.IProductCategorization Categorization, 
			IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IStaticGraphicBase>> StaticGraphicBasePresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IParametricGraphic> ParametricGraphicPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Building.IBuilding> BuildingPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Levels.ILevel> LevelPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRoom> RoomPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISystem> SystemPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceConnectionPoint> ConnectionPointPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IPrototype> PrototypePresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IAxis> AxisPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel> SpaceGraphicModelPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRepeatAlongAxisParameters> RepeatAlongAxisParametersPresence, 
			Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer ProductManufacturer, 
			Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog SpecificationCatalog, 
			Eldeza.ModelsRepository.BasicData.Specification.IProductInformation ProductInformation, 
			Eldeza.ModelsRepository.BasicData.IClassification Classification, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IHiddenProduct> HiddenProductPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Constructions.IConstruction> ConstructionPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationSet> DocumentationSetPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationProject> DocumentationProjectPresence, 
			Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IIfcModelAggregatingProduct> IfcModelAggregatingProductPresence
		)
			:base (
					  id
					)
		{
			// Values are stored as passed, with no null checks and no copies. If a list passed in
			// is a mutable collection, later changes to it show through the matching property.
			this.TemplateProductPresence = TemplateProductPresence;
			this.Categorization = Categorization;
			this.StaticGraphicBasePresence = StaticGraphicBasePresence;
			this.ParametricGraphicPresence = ParametricGraphicPresence;
			this.BuildingPresence = BuildingPresence;
			this.LevelPresence = LevelPresence;
			this.RoomPresence = RoomPresence;
			this.SystemPresence = SystemPresence;
			this.ConnectionPointPresence = ConnectionPointPresence;
			this.PrototypePresence = PrototypePresence;
			this.AxisPresence = AxisPresence;
			this.SpaceGraphicModelPresence = SpaceGraphicModelPresence;
			this.RepeatAlongAxisParametersPresence = RepeatAlongAxisParametersPresence;
			this.ProductManufacturer = ProductManufacturer;
			this.SpecificationCatalog = SpecificationCatalog;
			this.ProductInformation = ProductInformation;
			this.Classification = Classification;
			this.HiddenProductPresence = HiddenProductPresence;
			this.ConstructionPresence = ConstructionPresence;
			this.DocumentationSetPresence = DocumentationSetPresence;
			this.DocumentationProjectPresence = DocumentationProjectPresence;
			this.IfcModelAggregatingProductPresence = IfcModelAggregatingProductPresence;
		}
		
		/// <summary>
		/// The two list properties keep the order of the pairs they were built from, and both
		/// Equals and NeedRebuild depend on that order.
		/// </summary>
		public IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ITemplateProduct>> TemplateProductPresence { get; }
		/// <summary>
		/// AdditionalFamily slots hold the facade value directly rather than a Presence wrapper,
		/// and NeedRebuild checks only whether the slot is filled, never which family fills it.
		/// </summary>
		public Eldeza.ModelsRepository.BasicData.IProductCategorization Categorization { get; }
		public IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IStaticGraphicBase>> StaticGraphicBasePresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IParametricGraphic> ParametricGraphicPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Building.IBuilding> BuildingPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Levels.ILevel> LevelPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRoom> RoomPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISystem> SystemPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceConnectionPoint> ConnectionPointPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IPrototype> PrototypePresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IAxis> AxisPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel> SpaceGraphicModelPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRepeatAlongAxisParameters> RepeatAlongAxisParametersPresence { get; }
		public Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer ProductManufacturer { get; }
		public Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog SpecificationCatalog { get; }
		public Eldeza.ModelsRepository.BasicData.Specification.IProductInformation ProductInformation { get; }
		public Eldeza.ModelsRepository.BasicData.IClassification Classification { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IHiddenProduct> HiddenProductPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Constructions.IConstruction> ConstructionPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationSet> DocumentationSetPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationProject> DocumentationProjectPresence { get; }
		public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IIfcModelAggregatingProduct> IfcModelAggregatingProductPresence { get; }
		
		/// <summary>
		/// This runs once, before the first instance is created or any static member is used. The
		/// description therefore reaches GeneratedDescriptionsMap only after this type has been
		/// touched.
		/// </summary>
		static ProductDescriptionForCategorization()
		{
			// Entries 0 and 2 are the list-valued Dependency slots. Entries 1 and 13 to 16 are
			// AdditionalFamily slots, and all other entries are single-valued Dependency slots.
			// CreateFromMembers and NeedRebuild rely on these same type and PresenceType pairs in
			// this same order, so any change here has to be repeated in both.
			GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(Eldeza.Bim.Descriptions.IProductDescriptionForCategorization), new(
				new DescriptionMember[] {
					new (typeof(Eldeza.ModelsRepository.BasicData.ITemplateProduct), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.IProductCategorization), PresenceType.AdditionalFamily),
					new (typeof(Eldeza.ModelsRepository.BasicData.IStaticGraphicBase), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.IParametricGraphic), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.Building.IBuilding), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.Levels.ILevel), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.IRoom), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.ISystem), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.ISpaceConnectionPoint), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.IPrototype), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.IAxis), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.IRepeatAlongAxisParameters), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer), PresenceType.AdditionalFamily),
					new (typeof(Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog), PresenceType.AdditionalFamily),
					new (typeof(Eldeza.ModelsRepository.BasicData.Specification.IProductInformation), PresenceType.AdditionalFamily),
					new (typeof(Eldeza.ModelsRepository.BasicData.IClassification), PresenceType.AdditionalFamily),
					new (typeof(Eldeza.ModelsRepository.BasicData.IHiddenProduct), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationSet), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationProject), PresenceType.Dependency),
					new (typeof(Eldeza.ModelsRepository.BasicData.IIfcModelAggregatingProduct), PresenceType.Dependency)
				},
				CreateFromMembers
			));
		}
		
		/// <summary>
		/// The null, same-reference and type checks come first, so the slot-by-slot comparison only
		/// runs for two distinct instances.
		/// </summary>
		public bool Equals(Eldeza.Bim.Descriptions.ProductDescriptionForCategorization? other)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;
			if (GetType() != other.GetType())
				return false;
			// The list slots use SequenceEqual, so the same Presence values in a different order
			// make two instances unequal. The other slots go through the static object.Equals,
			// which returns true when both sides are null and false when only one side is null.
			// Otherwise it calls the left value's Equals. The chain stops at the first slot that
			// differs.
			return Id.Equals(other.Id) 
				&& TemplateProductPresence.SequenceEqual(other.TemplateProductPresence) 
				&& Equals(Categorization, other.Categorization) 
				&& StaticGraphicBasePresence.SequenceEqual(other.StaticGraphicBasePresence) 
				&& Equals(ParametricGraphicPresence, other.ParametricGraphicPresence) 
				&& Equals(BuildingPresence, other.BuildingPresence) 
				&& Equals(LevelPresence, other.LevelPresence) 
				&& Equals(RoomPresence, other.RoomPresence) 
				&& Equals(SystemPresence, other.SystemPresence) 
				&& Equals(ConnectionPointPresence, other.ConnectionPointPresence) 
				&& Equals(PrototypePresence, other.PrototypePresence) 
				&& Equals(AxisPresence, other.AxisPresence) 
				&& Equals(SpaceGraphicModelPresence, other.SpaceGraphicModelPresence) 
				&& Equals(RepeatAlongAxisParametersPresence, other.RepeatAlongAxisParametersPresence) 
				&& Equals(ProductManufacturer, other.ProductManufacturer) 
				&& Equals(SpecificationCatalog, other.SpecificationCatalog) 
				&& Equals(ProductInformation, other.ProductInformation) 
				&& Equals(Classification, other.Classification) 
				&& Equals(HiddenProductPresence, other.HiddenProductPresence) 
				&& Equals(ConstructionPresence, other.ConstructionPresence) 
				&& Equals(DocumentationSetPresence, other.DocumentationSetPresence) 
				&& Equals(DocumentationProjectPresence, other.DocumentationProjectPresence) 
				&& Equals(IfcModelAggregatingProductPresence, other.IfcModelAggregatingProductPresence);
		}
		
		/// <summary>
		/// The as cast turns an object of any other type into null, and the typed overload answers
		/// null with false.
		/// </summary>
		public override bool Equals(object? obj) => 
			Equals(obj as Eldeza.Bim.Descriptions.ProductDescriptionForCategorization);

		/// <summary>
		/// Tells whether the families resolved for one member differ from what this instance holds,
		/// returning true when the description should be built again. Each branch builds a
		/// DescriptionMember with the same type and PresenceType as the registration and matches it
		/// by equality. Only the familyId of each pair is ever compared; the targetFamilyType in
		/// the set is not read anywhere.
		/// </summary>
		public bool NeedRebuild(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, ReadOnlySet<(FamilyId familyId, Type targetFamilyType)> typedFamilies) 
		{ 
			// For the list-valued dependency, a different count counts as a change at once.
			// Otherwise the ids are compared position by position against the order in which the
			// set enumerates. For example, stored ids [A, B] against a set that yields A then B
			// give false. A set that yields B then A gives true, even though it holds the same
			// ids.
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.ITemplateProduct), PresenceType.Dependency)))
			{	
				// Checking the count first also keeps the indexer below in range. With three
				// stored ids and a set of four, this returns true before the loop could read past
				// the end of the list.
				if(TemplateProductPresence.Count != typedFamilies.Count)
					return true;
				var index = 0;
				// The index walks the stored list in step with the set, and the loop returns true
				// at the first id that differs.
				foreach(var dep in typedFamilies)
				{
					if(TemplateProductPresence[index].Id != dep.familyId)
						return true;
					index++;
				}
				return false;
			}
			// AdditionalFamily slots compare presence against the count, not identity: a held
			// Categorization needs exactly one entry and a null one needs none. For example, with
			// Categorization set, a set of one returns false even if that entry is a different
			// family, and a set of two returns true.
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IProductCategorization), PresenceType.AdditionalFamily)))
			{	
				if(Categorization != null && typedFamilies.Count != 1)
					return true;
				if(Categorization == null && typedFamilies.Count != 0)
					return true;
				return false;
			}
			// This is the same positional, count-then-id comparison as the template-product list,
			// applied to StaticGraphicBasePresence.
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IStaticGraphicBase), PresenceType.Dependency)))
			{	
				if(StaticGraphicBasePresence.Count != typedFamilies.Count)
					return true;
				var index = 0;
				foreach(var dep in typedFamilies)
				{
					if(StaticGraphicBasePresence[index].Id != dep.familyId)
						return true;
					index++;
				}
				return false;
			}
			// For a single-valued dependency, an empty slot is unchanged only when no family was
			// resolved. A filled slot is unchanged only when exactly one family was resolved and
			// its id matches. Because the || operator short-circuits, Single() is reached only
			// when the count is 1, so it cannot throw on an empty or larger set.
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IParametricGraphic), PresenceType.Dependency)))
			{	
				if(ParametricGraphicPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || ParametricGraphicPresence.Id != typedFamilies.Single().familyId;
				// This is reached only when the slot is empty and the set is empty too, since the
				// filled case has already returned.
				return false;
			}
			// From here on, each single-valued dependency repeats the ParametricGraphic pattern
			// against its own property. An empty slot with one resolved family, or a filled slot
			// with none, returns true.
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.Building.IBuilding), PresenceType.Dependency)))
			{	
				if(BuildingPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || BuildingPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.Levels.ILevel), PresenceType.Dependency)))
			{	
				if(LevelPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || LevelPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IRoom), PresenceType.Dependency)))
			{	
				if(RoomPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || RoomPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.ISystem), PresenceType.Dependency)))
			{	
				if(SystemPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || SystemPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.ISpaceConnectionPoint), PresenceType.Dependency)))
			{	
				if(ConnectionPointPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || ConnectionPointPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IPrototype), PresenceType.Dependency)))
			{	
				if(PrototypePresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || PrototypePresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IAxis), PresenceType.Dependency)))
			{	
				if(AxisPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || AxisPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel), PresenceType.Dependency)))
			{	
				if(SpaceGraphicModelPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || SpaceGraphicModelPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IRepeatAlongAxisParameters), PresenceType.Dependency)))
			{	
				if(RepeatAlongAxisParametersPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || RepeatAlongAxisParametersPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			// The manufacturer, specification catalog, product information and classification
			// slots all follow the Categorization rule. Presence is checked against a count of one
			// or zero, and ids are not compared.
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer), PresenceType.AdditionalFamily)))
			{	
				if(ProductManufacturer != null && typedFamilies.Count != 1)
					return true;
				if(ProductManufacturer == null && typedFamilies.Count != 0)
					return true;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog), PresenceType.AdditionalFamily)))
			{	
				if(SpecificationCatalog != null && typedFamilies.Count != 1)
					return true;
				if(SpecificationCatalog == null && typedFamilies.Count != 0)
					return true;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.Specification.IProductInformation), PresenceType.AdditionalFamily)))
			{	
				if(ProductInformation != null && typedFamilies.Count != 1)
					return true;
				if(ProductInformation == null && typedFamilies.Count != 0)
					return true;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IClassification), PresenceType.AdditionalFamily)))
			{	
				if(Classification != null && typedFamilies.Count != 1)
					return true;
				if(Classification == null && typedFamilies.Count != 0)
					return true;
				return false;
			}
			// The hidden product, construction, both documentation slots and the IFC aggregating
			// product are single-valued dependencies again, checked first by count and then by the
			// one resolved id.
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IHiddenProduct), PresenceType.Dependency)))
			{	
				if(HiddenProductPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || HiddenProductPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), PresenceType.Dependency)))
			{	
				if(ConstructionPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || ConstructionPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationSet), PresenceType.Dependency)))
			{	
				if(DocumentationSetPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || DocumentationSetPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationProject), PresenceType.Dependency)))
			{	
				if(DocumentationProjectPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || DocumentationProjectPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			if(member.Equals(new (typeof(Eldeza.ModelsRepository.BasicData.IIfcModelAggregatingProduct), PresenceType.Dependency)))
			{	
				if(IfcModelAggregatingProductPresence == null)
				{
					if(typedFamilies.Count != 0)
						return true;
				}
				else
					return typedFamilies.Count != 1 
						   || IfcModelAggregatingProductPresence.Id != typedFamilies.Single().familyId;
				return false;
			}
			// A member that is not one of the 22 registered pairs never asks for a rebuild.
			return false;
		}
		
		/// <summary>
		/// This is the factory registered in the static constructor; it turns the resolved members
		/// into an instance. There is one entry per registered DescriptionMember, in the same
		/// order. Each Dependency entry has to be an IReadOnlyList of (FamilyId, Type) pairs, and
		/// each AdditionalFamily entry an IReadOnlyList of IFamilyFacadeBase. Any other shape fails
		/// its cast with an InvalidCastException, and a list with fewer than 22 entries fails at
		/// the indexing.
		/// </summary>
		static ProductDescriptionForCategorization CreateFromMembers(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, IReadOnlyList<object> members)
		{
			// The two list slots keep every pair, in order, through Select and ToList. Each
			// single-valued dependency slot takes only the first pair, so extra pairs are dropped.
			// An empty list yields the default value, which NeedRebuild later tests against null.
			// AdditionalFamily slots are narrowed by FirstOrDefault, with the slot's family
			// interface as the type argument.
			return new ProductDescriptionForCategorization(id,
				(IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ITemplateProduct>>)((IReadOnlyList<(FamilyId,Type)>)members[0]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ITemplateProduct>(idWithType.Item1, idWithType.Item2)).ToList(),
				((IReadOnlyList<IFamilyFacadeBase>)members[1]).FirstOrDefault<Eldeza.ModelsRepository.BasicData.IProductCategorization>(),
				(IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IStaticGraphicBase>>)((IReadOnlyList<(FamilyId,Type)>)members[2]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IStaticGraphicBase>(idWithType.Item1, idWithType.Item2)).ToList(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IParametricGraphic>)((IReadOnlyList<(FamilyId,Type)>)members[3]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IParametricGraphic>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Building.IBuilding>)((IReadOnlyList<(FamilyId,Type)>)members[4]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Building.IBuilding>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Levels.ILevel>)((IReadOnlyList<(FamilyId,Type)>)members[5]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Levels.ILevel>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRoom>)((IReadOnlyList<(FamilyId,Type)>)members[6]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRoom>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISystem>)((IReadOnlyList<(FamilyId,Type)>)members[7]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISystem>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceConnectionPoint>)((IReadOnlyList<(FamilyId,Type)>)members[8]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceConnectionPoint>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IPrototype>)((IReadOnlyList<(FamilyId,Type)>)members[9]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IPrototype>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IAxis>)((IReadOnlyList<(FamilyId,Type)>)members[10]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IAxis>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel>)((IReadOnlyList<(FamilyId,Type)>)members[11]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRepeatAlongAxisParameters>)((IReadOnlyList<(FamilyId,Type)>)members[12]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRepeatAlongAxisParameters>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				((IReadOnlyList<IFamilyFacadeBase>)members[13]).FirstOrDefault<Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>(),
				((IReadOnlyList<IFamilyFacadeBase>)members[14]).FirstOrDefault<Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>(),
				((IReadOnlyList<IFamilyFacadeBase>)members[15]).FirstOrDefault<Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>(),
				((IReadOnlyList<IFamilyFacadeBase>)members[16]).FirstOrDefault<Eldeza.ModelsRepository.BasicData.IClassification>(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IHiddenProduct>)((IReadOnlyList<(FamilyId,Type)>)members[17]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IHiddenProduct>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Constructions.IConstruction>)((IReadOnlyList<(FamilyId,Type)>)members[18]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Constructions.IConstruction>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationSet>)((IReadOnlyList<(FamilyId,Type)>)members[19]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationSet>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationProject>)((IReadOnlyList<(FamilyId,Type)>)members[20]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationProject>(idWithType.Item1, idWithType.Item2)).FirstOrDefault(),
				(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IIfcModelAggregatingProduct>)((IReadOnlyList<(FamilyId,Type)>)members[21]).Select(idWithType=>new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IIfcModelAggregatingProduct>(idWithType.Item1, idWithType.Item2)).FirstOrDefault()
			);
		}
	}
}
