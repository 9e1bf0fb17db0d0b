/*
 * Describes a product by one leader template reference and an optional product name. When the type
 * is first used, its static constructor registers the member layout and CreateFromMembers in
 * GeneratedDescriptionsMap under INamedLeaderTemplateProductDescription. The order of that layout
 * fixes which slot CreateFromMembers reads for each value. NeedRebuild tells a caller whether a
 * new family set for a member no longer matches the stored presence.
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
	public sealed class NamedLeaderTemplateProductDescription : ProductDescriptionBase, INamedLeaderTemplateProductDescription, IEquatable<NamedLeaderTemplateProductDescription?>, INeedRebuildProvider
	{
		public NamedLeaderTemplateProductDescription(RepositoryObjectId id, Presence<ILeaderTemplate?> LeaderTemplateProductPresence, IProductName? Name) : base(id)
		{
			this.LeaderTemplateProductPresence = LeaderTemplateProductPresence;
			this.Name = Name;
		}

		public Presence<ILeaderTemplate?> LeaderTemplateProductPresence { get; }

		public IProductName? Name { get; }

		static NamedLeaderTemplateProductDescription()
		{
			// The leader template comes first and the name second, matching members[0] and
			// members[1] in CreateFromMembers.
			GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(INamedLeaderTemplateProductDescription), new ProductDescriptionInfo
			(
			[
				new DescriptionMember(typeof(ILeaderTemplate), PresenceType.DescriptionToProduct),
				new DescriptionMember(typeof(IProductName), PresenceType.Value),
			],
			CreateFromMembers
			));
		}

		public bool Equals(NamedLeaderTemplateProductDescription? other)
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

			return
				Id.Equals(other.Id) &&
				LeaderTemplateProductPresence.Equals(other.LeaderTemplateProductPresence) &&
				object.Equals(this.Name, other.Name);
		}

		public override bool Equals(object? obj)
		{
			return Equals(obj as NamedLeaderTemplateProductDescription);
		}

		/// <summary>
		/// Only the leader template member can ask for a rebuild. The name member and any unknown
		/// member both return false.
		/// </summary>
		public bool NeedRebuild(DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
		{
			if (member.Equals(new DescriptionMember(typeof(ILeaderTemplate), PresenceType.DescriptionToProduct)))
			{
				switch (typedFamilies.Count)
				{
					// With exactly one family, a rebuild is needed only if its id differs from the
					// stored one. For example, stored F1 with set {F1} gives false, but with set
					// {F2} gives true.
					case 1:
						var single = typedFamilies.Single();
						if (this.LeaderTemplateProductPresence.Id != single.Id)
						{
							return true;
						}
						return false;
					// An empty set, or one with two or more families, cannot fit a single
					// presence, so both report a rebuild.
					default:
						return true;
				}
			}
			if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.Value)))
			{
				return false;
			}
			return false;
		}

		private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object?> members)
		{
			// The slot must hold a boxed (FamilyId, Type) tuple; a null or any other object makes
			// this unboxing cast throw.
			var idWithType = ((FamilyId Id, Type Type))members[0]!;
			return new NamedLeaderTemplateProductDescription
			(
				id,
				new Presence<ILeaderTemplate?>(idWithType.Id, idWithType.Type),
				(IProductName?)members[1]
			);
		}
	}
}
