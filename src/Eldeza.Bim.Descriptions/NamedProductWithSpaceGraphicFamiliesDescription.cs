/*
 * Describes a product by an optional name and an ordered list of space-drawable family presences.
 * When the type is first used, its static constructor registers the name member and the family
 * member, in that order, together with CreateFromMembers. CreateFromMembers turns the raw tuple
 * list into presences. NeedRebuild compares a fresh family set against the stored list position by
 * position. Equality requires the same id, name and presence order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Bim.Descriptions.Implementations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;


namespace Eldeza.Bim.Descriptions
{
	[GeneratedDescriptionImplementation]
	public sealed class NamedProductWithSpaceGraphicFamiliesDescription : ProductDescriptionBase, INamedProductWithSpaceGraphicFamiliesDescription, IEquatable<NamedProductWithSpaceGraphicFamiliesDescription?>, INeedRebuildProvider
	{
		public NamedProductWithSpaceGraphicFamiliesDescription(RepositoryObjectId id, IProductName? Name, IReadOnlyList<Presence<ISpaceDrawable?>> DrawableFamilyPresences) : base(id)
		{
			this.Name = Name;
			this.DrawableFamilyPresences = DrawableFamilyPresences;
		}

		public IProductName? Name { get; }

		public IReadOnlyList<Presence<ISpaceDrawable?>> DrawableFamilyPresences { get; }

		static NamedProductWithSpaceGraphicFamiliesDescription()
		{
			GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(INamedProductWithSpaceGraphicFamiliesDescription), new ProductDescriptionInfo
			(
			[
				new DescriptionMember(typeof(IProductName), PresenceType.Value),
				new DescriptionMember(typeof(ISpaceDrawable), PresenceType.FamilyToProduct),
			],
			CreateFromMembers
			));
		}

		public bool Equals(NamedProductWithSpaceGraphicFamiliesDescription? other)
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

			// SequenceEqual makes the comparison order-sensitive, so lists [A, B] and [B, A] are
			// not equal.
			return
				Id.Equals(other.Id) &&
				EqualityComparer<IProductName?>.Default.Equals(this.Name, other.Name) &&
				DrawableFamilyPresences.SequenceEqual(other.DrawableFamilyPresences);
		}

		public override bool Equals(object? obj)
		{
			return Equals(obj as NamedProductWithSpaceGraphicFamiliesDescription);
		}

		public bool NeedRebuild(DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
		{
			if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.Value)))
			{
				return false;
			}
			if (member.Equals(new DescriptionMember(typeof(ISpaceDrawable), PresenceType.FamilyToProduct)))
			{
				// A count mismatch alone forces a rebuild. For example, two stored presences
				// against three families gives true.
				if (this.DrawableFamilyPresences.Count != typedFamilies.Count)
				{
					return true;
				}
				// The list and the set are paired by position, so the result follows the set's
				// enumeration order. Stored [A, B] against a set enumerated A then B gives false,
				// but enumerated B then A gives true, even though the ids are the same.
				var index = 0;
				foreach (var typedFamily in typedFamilies)
				{
					if (this.DrawableFamilyPresences[index].Id != typedFamily.Id)
					{
						return true;
					}
					++index;
				}
				return false;
			}
			return false;
		}

		private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object?> members)
		{
			return new NamedProductWithSpaceGraphicFamiliesDescription
			(
				id,
				(IProductName?)members[0],
				((IReadOnlyList<(FamilyId Id, Type Type)>)members[1]!).Select((idWithType) =>
				{
					return new Presence<ISpaceDrawable?>(idWithType.Id, idWithType.Type);
				}).ToList()
			);
		}
	}
}
