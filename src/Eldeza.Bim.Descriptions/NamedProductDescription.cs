/*
 * Describes a product by nothing more than an optional product name. When the type is first used,
 * its static constructor registers a one-member layout and CreateFromMembers in
 * GeneratedDescriptionsMap under INamedProductDescription. Equality compares the id and the name.
 * NeedRebuild returns false for every member.
 */
using System;
using System.Collections.Generic;
using Eldeza.Bim.Descriptions.Implementations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;


namespace Eldeza.Bim.Descriptions
{
	[GeneratedDescriptionImplementation]
	public sealed class NamedProductDescription : ProductDescriptionBase, INamedProductDescription, IEquatable<NamedProductDescription?>, INeedRebuildProvider
	{
		public NamedProductDescription(RepositoryObjectId id, IProductName? Name) : base(id)
		{
			this.Name = Name;
		}

		public IProductName? Name { get; }

		static NamedProductDescription()
		{
			GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(INamedProductDescription), new ProductDescriptionInfo
			(
			[
				new DescriptionMember(typeof(IProductName), PresenceType.Value),
			],
			CreateFromMembers
			));
		}

		public bool Equals(NamedProductDescription? other)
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

			// The default comparer treats two null names as equal. Two distinct name objects match
			// only if the name's own Equals says so.
			return
				Id.Equals(other.Id) &&
				EqualityComparer<IProductName?>.Default.Equals(this.Name, other.Name);
		}

		public override bool Equals(object? obj)
		{
			return Equals(obj as NamedProductDescription);
		}

		/// <summary>
		/// The name is a plain value with no family behind it, so no family set can make this
		/// description stale.
		/// </summary>
		public bool NeedRebuild(DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
		{
			if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.Value)))
			{
				return false;
			}
			return false;
		}

		private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object?> members)
		{
			// members[0] is the slot of the single registered member. A null there yields a
			// description with no name.
			return new NamedProductDescription
			(
				id,
				(IProductName?)members[0]
			);
		}
	}
}
