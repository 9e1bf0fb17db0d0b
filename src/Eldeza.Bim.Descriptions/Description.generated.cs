/*
 * Defines five sealed product descriptions. Each holds a RepositoryObjectId plus typed references
 * to families, and each registers itself in the shared
 * GeneratedDescriptionsMap<ProductDescriptionInfo> from its static constructor. A registration
 * pairs the description interface with an ordered DescriptionMember array and a CreateFromMembers
 * factory. The factory receives raw member values in that same order and converts each one
 * according to its PresenceType: a single tuple, a list of tuples, a facade list, or a plain
 * object. NeedRebuild answers, for one member and the (FamilyId, Type) pairs that now match it,
 * whether the stored values are out of date. Equality compares the Id and every member value.
 */
#nullable enable
using System.Linq;

namespace Eldeza.Bim.Descriptions
{
   /// <summary>
   /// Describes a product with one Optional DwgViewTemplate member. CreateFromMembers always builds
   /// a Presence for this member, so the property it fills is never null, unlike the Presence-kind
   /// sibling below.
   /// </summary>
   [global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementationAttribute]
   public sealed class ProductWithDwgViewTemplateOptionDescription : global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Bim.Descriptions.IProductWithDwgViewTemplateOptionDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Bim.Descriptions.ProductWithDwgViewTemplateOptionDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
   {
      /// <summary>
      /// Stores the arguments as given, with no check. The base constructor keeps the id that
      /// Equals later compares.
      /// </summary>
      public ProductWithDwgViewTemplateOptionDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate> DwgViewTemplatePresence) : base(id)
      {
         this.DwgViewTemplatePresence = DwgViewTemplatePresence;
      }

      /// <summary>
      /// Identifies the referenced DwgViewTemplate family. NeedRebuild compares only its Id against
      /// the incoming family set.
      /// </summary>
      public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate> DwgViewTemplatePresence { get; }

      /// <summary>
      /// C# runs this once, before the first instance is created or a static member is used. Until
      /// then this description is not in the map.
      /// </summary>
      static ProductWithDwgViewTemplateOptionDescription()
      {
         // The order of this array is the order of the values that CreateFromMembers reads. Index
         // 0 here is members[0] there.
         var members = new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
         {
            new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Optional)
         };
         
         // Registers under the interface type, not under this class. Lookups through the map
         // therefore go by IProductWithDwgViewTemplateOptionDescription.
         global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(typeof(IProductWithDwgViewTemplateOptionDescription), new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(members, CreateFromMembers));
      }

      /// <summary>
      /// Checks in order: a null argument gives false, the same reference gives true, and a
      /// different runtime type gives false. Otherwise it compares the fields.
      /// </summary>
      public bool Equals(ProductWithDwgViewTemplateOptionDescription? other)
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

         // Two descriptions are equal only when both the repository Id and the Presence match,
         // using Presence's own Equals.
         return Id.Equals(other.Id) && DwgViewTemplatePresence.Equals(other.DwgViewTemplatePresence);
      }

      public override bool Equals(object? obj)
      {
         // The as cast gives null for any other type, and that null makes the typed overload
         // return false.
         return Equals(obj as ProductWithDwgViewTemplateOptionDescription);
      }

      /// <summary>
      /// Reports whether the stored values no longer match typedFamilies, the set of (FamilyId,
      /// Type) pairs now found for member. Any member that this class did not register returns
      /// false.
      /// </summary>
      public bool NeedRebuild(global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId, global::System.Type)> typedFamilies)
      {
         // Recognises the member by building the same type-and-PresenceType pair that the static
         // constructor registers. If the two places disagree, this branch is never taken.
         if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Optional)))
         {
            // An Optional member is expected to resolve to exactly one family. An empty set or a
            // set of two or more entries asks for a rebuild.
            if (typedFamilies.Count != 1)
            {
               return true;
            }
            (global::Eldeza.ModelsRepository.DataProvider.FamilyId expectedId, _) = typedFamilies.Single();
            // Only the FamilyId is compared, and the Type in the tuple is discarded. For example,
            // with a stored Id A, the set {(A, T)} returns false and {(B, T)} returns true.
            if (DwgViewTemplatePresence.Id != expectedId)
            {
               return true;
            }
            return false;
         }
         return false;
      }
      
      /// <summary>
      /// members[0] must be a boxed (FamilyId, Type) tuple. Unboxing any other value throws
      /// InvalidCastException. The tuple element names in the cast do not affect the match.
      /// </summary>
      private static global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<object> members)
      {
         return new ProductWithDwgViewTemplateOptionDescription(id, new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate>((((global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type InterfaceType))members[0]).FamilyId, (((global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type InterfaceType))members[0]).InterfaceType));
      }
   }

   /// <summary>
   /// Describes a product with a Presence-kind DwgViewTemplate member. The stored Presence is
   /// nullable: null means no family was supplied when the description was built.
   /// </summary>
   [global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementationAttribute]
   public sealed class ProductWithDwgViewTemplatePresenceDescription : global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Bim.Descriptions.IProductWithDwgViewTemplatePresenceDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Bim.Descriptions.ProductWithDwgViewTemplatePresenceDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
   {
      /// <summary>
      /// Accepts null for the Presence and stores it unchanged. NeedRebuild and Equals both handle
      /// the null case.
      /// </summary>
      public ProductWithDwgViewTemplatePresenceDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate>? DwgViewTemplatePresence) : base(id)
      {
         this.DwgViewTemplatePresence = DwgViewTemplatePresence;
      }

      /// <summary>
      /// Null when CreateFromMembers received an empty list. Otherwise it holds the first entry of
      /// that list.
      /// </summary>
      public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate>? DwgViewTemplatePresence { get; }

      /// <summary>
      /// Registers the same member type as the Optional variant, but with PresenceType.Presence.
      /// The two descriptions therefore have different member keys in NeedRebuild.
      /// </summary>
      static ProductWithDwgViewTemplatePresenceDescription()
      {
         var members = new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
         {
            new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Presence)
         };
         
         // Registers this factory under IProductWithDwgViewTemplatePresenceDescription, so the map
         // can build instances without knowing this class.
         global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(typeof(IProductWithDwgViewTemplatePresenceDescription), new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(members, CreateFromMembers));
      }

      /// <summary>
      /// Uses the same order of checks as the other descriptions: null, then reference, then
      /// runtime type, then field values.
      /// </summary>
      public bool Equals(ProductWithDwgViewTemplatePresenceDescription? other)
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

         // The static object.Equals treats two nulls as equal and a null against a value as
         // unequal. Only when both sides are non-null does it call Presence's Equals.
         return Id.Equals(other.Id) && Equals(DwgViewTemplatePresence, other.DwgViewTemplatePresence);
      }

      public override bool Equals(object? obj)
      {
         return Equals(obj as ProductWithDwgViewTemplatePresenceDescription);
      }

      /// <summary>
      /// Returns false for any member other than the Presence-kind DwgViewTemplate one.
      /// </summary>
      public bool NeedRebuild(global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId, global::System.Type)> typedFamilies)
      {
         if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Presence)))
         {
            // When nothing was stored, any family now found means the description must be rebuilt
            // to pick it up. An empty set keeps it as it is.
            if (DwgViewTemplatePresence is null)
            {
               if (typedFamilies.Count != 0)
               {
                  return true;
               }
            }
            else if (typedFamilies.Count != 1 || DwgViewTemplatePresence.Id != typedFamilies.Single().Item1)
            {
               // A stored Presence needs exactly one matching family with the same Id. The ||
               // short-circuits, so Single() runs only when Count is 1. For example, stored A with
               // {(A, T)} returns false, and stored A with an empty set returns true.
               return true;
            }
            // Reached when nothing was stored and the set is empty, or when the single entry
            // carries the stored Id.
            return false;
         }
         return false;
      }
      
      private static global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<object> members)
      {
         // members[0] must be an IReadOnlyList of (FamilyId, Type) tuples. FirstOrDefault gives
         // null for an empty list and ignores every entry after the first.
         return new ProductWithDwgViewTemplatePresenceDescription(id, ((global::System.Collections.Generic.IReadOnlyList<(global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type InterfaceType)>)members[0]).Select(idWithType => new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplate>(idWithType.FamilyId, idWithType.InterfaceType)).FirstOrDefault());
      }
   }

   /// <summary>
   /// Describes a product with a ZeroOrMany list of IEquipment families.
   /// </summary>
   [global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementationAttribute]
   public sealed class ProductWithEquipmentFamiliesDescription : global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Bim.Descriptions.IProductWithEquipmentFamiliesDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Bim.Descriptions.ProductWithEquipmentFamiliesDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
   {
      /// <summary>
      /// Stores the list reference as given. Equals and NeedRebuild read it later through Count and
      /// SequenceEqual.
      /// </summary>
      public ProductWithEquipmentFamiliesDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.BasicData.IEquipment> EquipmentFamilies) : base(id)
      {
         this.EquipmentFamilies = EquipmentFamilies;
      }

      /// <summary>
      /// Filled by CreateFromMembers from members[0].
      /// </summary>
      public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.BasicData.IEquipment> EquipmentFamilies { get; }

      /// <summary>
      /// Registers a single ZeroOrMany member of type IEquipment.
      /// </summary>
      static ProductWithEquipmentFamiliesDescription()
      {
         var members = new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
         {
            new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IEquipment), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.ZeroOrMany)
         };
         
         // Registers this factory under IProductWithEquipmentFamiliesDescription.
         global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(typeof(IProductWithEquipmentFamiliesDescription), new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(members, CreateFromMembers));
      }

      /// <summary>
      /// Uses the same order of checks: null, then reference, then runtime type, then the Id and
      /// the list.
      /// </summary>
      public bool Equals(ProductWithEquipmentFamiliesDescription? other)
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

         // SequenceEqual compares the lists element by element and in order. The same equipment in
         // a different order makes the two descriptions unequal.
         return Id.Equals(other.Id) && EquipmentFamilies.SequenceEqual(other.EquipmentFamilies);
      }

      public override bool Equals(object? obj)
      {
         return Equals(obj as ProductWithEquipmentFamiliesDescription);
      }

      /// <summary>
      /// Returns false for any member other than the IEquipment ZeroOrMany one.
      /// </summary>
      public bool NeedRebuild(global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId, global::System.Type)> typedFamilies)
      {
         if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IEquipment), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.ZeroOrMany)))
         {
            // The test does not compare identities. It returns false only when both the incoming
            // set and the stored list are empty. For example, 0 and 0 returns false, while 0 and
            // 2, or 3 and 0, returns true.
            if (typedFamilies.Count != 0 || EquipmentFamilies.Count != 0)
            {
               return true;
            }
            return false;
         }
         return false;
      }
      
      /// <summary>
      /// members[0] must be an IReadOnlyList&lt;IFamilyFacadeBase&gt;. FamilyFacadeExtensions.Cast
      /// turns it into the IEquipment list that the constructor expects.
      /// </summary>
      private static global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<object> members)
      {
         return new ProductWithEquipmentFamiliesDescription(id, global::Eldeza.ModelsRepository.PredefinedFamilies.FamilyFacadeExtensions.Cast<global::Eldeza.ModelsRepository.BasicData.IEquipment>((global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[0]));
      }
   }

   /// <summary>
   /// Describes a product with one Optional DwgViewTemplateGraphicalLayout member. It follows the
   /// same pattern as the Optional DwgViewTemplate description, but for a different family type.
   /// </summary>
   [global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementationAttribute]
   public sealed class ProductWithGraphicalLayoutDescription : global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Bim.Descriptions.IProductWithGraphicalLayoutDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Bim.Descriptions.ProductWithGraphicalLayoutDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
   {
      /// <summary>
      /// Stores the Presence without checks. CreateFromMembers always passes a constructed
      /// Presence.
      /// </summary>
      public ProductWithGraphicalLayoutDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplateGraphicalLayout> GraphicalLayoutPresence) : base(id)
      {
         this.GraphicalLayoutPresence = GraphicalLayoutPresence;
      }

      /// <summary>
      /// NeedRebuild compares the Id of this Presence with the single incoming FamilyId.
      /// </summary>
      public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplateGraphicalLayout> GraphicalLayoutPresence { get; }

      /// <summary>
      /// Runs once before first use and adds this description to the shared map.
      /// </summary>
      static ProductWithGraphicalLayoutDescription()
      {
         // Holds one member, so CreateFromMembers reads only members[0].
         var members = new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
         {
            new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplateGraphicalLayout), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Optional)
         };
         
         // Registers this factory under IProductWithGraphicalLayoutDescription.
         global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(typeof(IProductWithGraphicalLayoutDescription), new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(members, CreateFromMembers));
      }

      /// <summary>
      /// Compares fields only after the null, reference and runtime-type checks pass.
      /// </summary>
      public bool Equals(ProductWithGraphicalLayoutDescription? other)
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

         // The Id and the Presence must both be equal.
         return Id.Equals(other.Id) && GraphicalLayoutPresence.Equals(other.GraphicalLayoutPresence);
      }

      public override bool Equals(object? obj)
      {
         // An argument of any other type becomes null and yields false.
         return Equals(obj as ProductWithGraphicalLayoutDescription);
      }

      /// <summary>
      /// Returns false for any member other than the Optional graphical layout one.
      /// </summary>
      public bool NeedRebuild(global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId, global::System.Type)> typedFamilies)
      {
         if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplateGraphicalLayout), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Optional)))
         {
            // An Optional member must match exactly one family, otherwise a rebuild is requested.
            if (typedFamilies.Count != 1)
            {
               return true;
            }
            (global::Eldeza.ModelsRepository.DataProvider.FamilyId expectedId, _) = typedFamilies.Single();
            // A stored Id of A with an incoming {(B, T)} differs, so this returns true. An
            // incoming {(A, T)} returns false.
            if (GraphicalLayoutPresence.Id != expectedId)
            {
               return true;
            }
            return false;
         }
         return false;
      }
      
      /// <summary>
      /// Unboxes members[0] as a (FamilyId, Type) tuple. Any other value throws
      /// InvalidCastException.
      /// </summary>
      private static global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<object> members)
      {
         return new ProductWithGraphicalLayoutDescription(id, new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IDwgViewTemplateGraphicalLayout>((((global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type InterfaceType))members[0]).FamilyId, (((global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type InterfaceType))members[0]).InterfaceType));
      }
   }

   /// <summary>
   /// Combines four members: an Optional IfcMappingProfile, a Mandatory IProductName, and two
   /// ZeroOrMany facade lists. Each of the four gets its own branch in NeedRebuild.
   /// </summary>
   [global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementationAttribute]
   public sealed class ProductWithIfcMappingProfileDescription : global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Bim.Descriptions.IProductWithIfcMappingProfileDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Bim.Descriptions.ProductWithIfcMappingProfileDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
   {
      /// <summary>
      /// The constructor parameters follow the same order as the registered members. This is the
      /// order in which CreateFromMembers passes members[0] to members[3].
      /// </summary>
      public ProductWithIfcMappingProfileDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingProfileFacade> IfcMappingProfilePresence, global::Eldeza.ModelsRepository.BasicData.IProductName ProductName, global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingSchemaVersionProfileFacade> SchemaVersionProfiles, global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingClassTranslationRuleFacade> ClassTranslationRules) : base(id)
      {
         // Assignments only. No argument is validated here.
         this.IfcMappingProfilePresence = IfcMappingProfilePresence;
         this.ProductName = ProductName;
         this.SchemaVersionProfiles = SchemaVersionProfiles;
         this.ClassTranslationRules = ClassTranslationRules;
      }

      /// <summary>
      /// NeedRebuild checks this against exactly one incoming family.
      /// </summary>
      public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingProfileFacade> IfcMappingProfilePresence { get; }

      /// <summary>
      /// Comes from a Mandatory member. NeedRebuild never reports a rebuild for it.
      /// </summary>
      public global::Eldeza.ModelsRepository.BasicData.IProductName ProductName { get; }

      /// <summary>
      /// A ZeroOrMany list. A non-empty value on either side triggers a rebuild.
      /// </summary>
      public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingSchemaVersionProfileFacade> SchemaVersionProfiles { get; }

      /// <summary>
      /// A ZeroOrMany list handled the same way as SchemaVersionProfiles.
      /// </summary>
      public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingClassTranslationRuleFacade> ClassTranslationRules { get; }

      /// <summary>
      /// Runs once before first use and registers the four-member layout.
      /// </summary>
      static ProductWithIfcMappingProfileDescription()
      {
         // The positions 0 to 3 here must match the indexes that CreateFromMembers casts.
         // Reordering one side without the other causes invalid casts.
         var members = new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
         {
            new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingProfileFacade), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Optional),
            new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IProductName), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Mandatory),
            new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingSchemaVersionProfileFacade), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.ZeroOrMany),
            new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingClassTranslationRuleFacade), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.ZeroOrMany)
         };
         
         // Registers this factory under IProductWithIfcMappingProfileDescription.
         global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(typeof(IProductWithIfcMappingProfileDescription), new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(members, CreateFromMembers));
      }

      /// <summary>
      /// Uses the same order of checks, then compares all five values.
      /// </summary>
      public bool Equals(ProductWithIfcMappingProfileDescription? other)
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

         // Casting ProductName to object calls its Equals override. Both lists are compared in
         // order with SequenceEqual, and every one of the five comparisons must hold.
         return Id.Equals(other.Id) && IfcMappingProfilePresence.Equals(other.IfcMappingProfilePresence) && ((object)ProductName).Equals(other.ProductName) && SchemaVersionProfiles.SequenceEqual(other.SchemaVersionProfiles) && ClassTranslationRules.SequenceEqual(other.ClassTranslationRules);
      }

      public override bool Equals(object? obj)
      {
         // An argument of any other type becomes null and yields false.
         return Equals(obj as ProductWithIfcMappingProfileDescription);
      }

      /// <summary>
      /// Tests the members one after another, and at most one branch can match a given member. An
      /// unregistered member returns false.
      /// </summary>
      public bool NeedRebuild(global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId, global::System.Type)> typedFamilies)
      {
         if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingProfileFacade), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Optional)))
         {
            // For the Optional profile, zero families or more than one family each request a
            // rebuild.
            if (typedFamilies.Count != 1)
            {
               return true;
            }
            (global::Eldeza.ModelsRepository.DataProvider.FamilyId expectedId, _) = typedFamilies.Single();
            // A stored Id that differs from the single incoming FamilyId requests a rebuild.
            if (IfcMappingProfilePresence.Id != expectedId)
            {
               return true;
            }
            return false;
         }
         else if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IProductName), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Mandatory)))
         {
            // The Mandatory ProductName never asks for a rebuild, whatever typedFamilies holds.
            return false;
         }
         else if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingSchemaVersionProfileFacade), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.ZeroOrMany)))
         {
            // Returns false only when no schema version profile is incoming and none is stored.
            // One on either side returns true.
            if (typedFamilies.Count != 0 || SchemaVersionProfiles.Count != 0)
            {
               return true;
            }
            return false;
         }
         else if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingClassTranslationRuleFacade), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.ZeroOrMany)))
         {
            // Follows the same rule for class translation rules. Both counts must be zero to keep
            // the description.
            if (typedFamilies.Count != 0 || ClassTranslationRules.Count != 0)
            {
               return true;
            }
            return false;
         }
         // Reached only for a member that none of the four registered pairs matches.
         return false;
      }
      
      /// <summary>
      /// Converts each entry by position. members[0] is unboxed as a (FamilyId, Type) tuple,
      /// members[1] is cast to IProductName, and members[2] and members[3] must be
      /// IReadOnlyList&lt;IFamilyFacadeBase&gt;, which FamilyFacadeExtensions.Cast converts to the
      /// typed facade lists.
      /// </summary>
      private static global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<object> members)
      {
         return new ProductWithIfcMappingProfileDescription(id, new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingProfileFacade>((((global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type InterfaceType))members[0]).FamilyId, (((global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type InterfaceType))members[0]).InterfaceType), ((global::Eldeza.ModelsRepository.BasicData.IProductName)members[1]), global::Eldeza.ModelsRepository.PredefinedFamilies.FamilyFacadeExtensions.Cast<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingSchemaVersionProfileFacade>((global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[2]), global::Eldeza.ModelsRepository.PredefinedFamilies.FamilyFacadeExtensions.Cast<global::Eldeza.ModelsRepository.IfcMapping.IIfcMappingClassTranslationRuleFacade>((global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[3]));
      }
   }
}
#nullable restore
