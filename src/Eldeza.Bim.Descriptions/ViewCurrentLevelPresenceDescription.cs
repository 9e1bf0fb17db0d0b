/*
 * Describes which current level and which visible-levels selection a view has, each as an optional
 * single presence holding a family id and type. The static constructor registers the two-member
 * layout with a factory under IViewCurrentLevelPresenceDescription. The factory builds presences
 * from (FamilyId, Type) pairs passed by position. NeedRebuild decides per member whether the
 * stored presence still matches the families now typed for it.
 */
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

#nullable enable
#pragma warning disable CS0436 // Type conflicts with imported type

namespace Eldeza.Bim.Descriptions
{
	using ModelsRepository.BasicData;
	using System.Linq;
	using ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
	using ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
	using System;
	using System.Collections.Generic;

	[GeneratedDescriptionImplementation]
	public sealed class ViewCurrentLevelPresenceDescription : ViewDescriptionBase, IViewCurrentLevelPresenceDescription, IEquatable<ViewCurrentLevelPresenceDescription>, INeedRebuildProvider
	{
		public ViewCurrentLevelPresenceDescription(
			RepositoryObjectId id
			, Type viewType
			, Presence<IViewCurrentLevel> ViewCurrentLevelPresence
			, Presence<IVisibleLevelsSelection> VisibleLevelsPresence
			)
				: base(
						id
						, viewType
					)
		{
			this.ViewCurrentLevelPresence = ViewCurrentLevelPresence;
			this.VisibleLevelsPresence = VisibleLevelsPresence;
		}

		public Presence<IViewCurrentLevel> ViewCurrentLevelPresence { get; }
		public Presence<IVisibleLevelsSelection> VisibleLevelsPresence { get; }
		
		static ViewCurrentLevelPresenceDescription()
		{
			// The first entry feeds members[0] (current level) and the second members[1] (visible
			// levels) in CreateFromMembers.
			GeneratedDescriptionsMap<ViewDescriptionInfo>
			.AddDescription(
				typeof(IViewCurrentLevelPresenceDescription)
				, new ViewDescriptionInfo(
					new DescriptionMember[]
					{
						  new DescriptionMember(
							  typeof(IViewCurrentLevel)
							  , PresenceType.ZeroOrSingle
							  )
						, new DescriptionMember(
							  typeof(IVisibleLevelsSelection)
							  , PresenceType.ZeroOrSingle
							  )
					}
					, CreateFromMembers
					));
		}

		public bool Equals(ViewCurrentLevelPresenceDescription? other)
		{
			if (other is null)
				return false;

			if (object.ReferenceEquals(this, other))
				return true;

			if (this.GetType() != other.GetType())
				return false;

			// Both presences are compared through their own Equals, after the id and view type.
			return
				this.Id.Equals(other.Id)
				&& this.ViewType == other.ViewType
				&& this.ViewCurrentLevelPresence.Equals(other.ViewCurrentLevelPresence)
				&& this.VisibleLevelsPresence.Equals(other.VisibleLevelsPresence)
				;
		}

		public override bool Equals(object? obj) => this.Equals(obj as ViewCurrentLevelPresenceDescription);

		public bool NeedRebuild(
			DescriptionMember member
			, ReadOnlySet<(FamilyId, Type)> typedFamilies
			)
		{
			if(member.Equals(new (typeof(IViewCurrentLevel), PresenceType.ZeroOrSingle)))
			{
				// Anything other than exactly one typed family forces a rebuild, including an
				// empty set; this also ensures that the following Single() call cannot throw.
				if(typedFamilies.Count != 1)
					return true;
				var idWithType = typedFamilies.Single();
				// With one family, only its id is checked; for example stored id A against typed
				// (A, T) gives false, against (B, T) gives true, whatever the type.
				if(this.ViewCurrentLevelPresence.Id != idWithType.Item1)
					return true;
				return false;
			}

			if(member.Equals(new (typeof(IVisibleLevelsSelection), PresenceType.ZeroOrSingle)))
			{
				// The visible-levels member uses the same exactly-one-and-same-id rule as the
				// current level.
				if(typedFamilies.Count != 1)
					return true;
				var idWithType = typedFamilies.Single();
				if(this.VisibleLevelsPresence.Id != idWithType.Item1)
					return true;
				return false;
			}
			// Members not registered for this description never ask for a rebuild.
			return false;
		}

		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members)
		{
			return new ViewCurrentLevelPresenceDescription(
				id
				, viewType
				, new Presence<IViewCurrentLevel>((((FamilyId, Type))members[0]).Item1, (((FamilyId, Type))members[0]).Item2)
				, new Presence<IVisibleLevelsSelection>((((FamilyId, Type))members[1]).Item1, (((FamilyId, Type))members[1]).Item2)
			);
		}
	}
}
#pragma warning restore CS0436 // Type conflicts with imported type
#nullable restore
