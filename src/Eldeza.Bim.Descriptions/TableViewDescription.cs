/*
 * Describes a table view as its id and view type plus a mandatory view path, zero or more document
 * filters and a mandatory current table-view profile. The static constructor registers this member
 * layout with a factory under ITableViewDescription. The factory reads members back by position,
 * so the array order and the indexes must stay in step.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

#nullable enable
#pragma warning disable CS0436 // Type conflicts with imported type

namespace Eldeza.Bim.Descriptions
{
	using ModelsRepository.BasicData.TableView;
	using ModelsRepository.BasicData;
	using System.Linq;
	using ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
	using ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
	using System;
	using System.Collections.Generic;

	[GeneratedDescriptionImplementation]
	public sealed class TableViewDescription : ViewDescriptionBase, ITableViewDescription, IEquatable<TableViewDescription>, INeedRebuildProvider
	{
		public TableViewDescription(
			RepositoryObjectId id
			, Type viewType
			, IViewPath ViewPath
			, IReadOnlyList<IViewDocumentFilter> FilteringFamilies
			, ICurrentTableViewProfile TableViewProfile
			)
				: base(
						id
						, viewType
					)
		{
			this.ViewPath = ViewPath;
			this.FilteringFamilies = FilteringFamilies;
			this.TableViewProfile = TableViewProfile;
		}

		public IViewPath ViewPath { get; }
		public IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }
		public ICurrentTableViewProfile TableViewProfile { get; }
		
		static TableViewDescription()
		{
			// Runs once, when the type is first initialised; the three entries map in order to
			// members[0], members[1] and members[2] in CreateFromMembers.
			GeneratedDescriptionsMap<ViewDescriptionInfo>
			.AddDescription(
				typeof(ITableViewDescription)
				, new ViewDescriptionInfo(
					new DescriptionMember[]
					{
						  new DescriptionMember(
							  typeof(IViewPath)
							  , PresenceType.Mandatory
							  )
						, new DescriptionMember(
							  typeof(IViewDocumentFilter)
							  , PresenceType.ZeroOrMultiple
							  )
						, new DescriptionMember(
							  typeof(ICurrentTableViewProfile)
							  , PresenceType.Mandatory
							  )
					}
					, CreateFromMembers
					));
		}

		public bool Equals(TableViewDescription? other)
		{
			if (other is null)
				return false;

			if (object.ReferenceEquals(this, other))
				return true;

			if (this.GetType() != other.GetType())
				return false;

			// Filters are compared element by element in order, so the same filters listed in
			// another order make two descriptions unequal.
			return
				this.Id.Equals(other.Id)
				&& this.ViewType == other.ViewType
				&& this.ViewPath.Equals(other.ViewPath)
				&& this.FilteringFamilies.SequenceEqual(other.FilteringFamilies)
				&& this.TableViewProfile.Equals(other.TableViewProfile)
				;
		}

		public override bool Equals(object? obj) => this.Equals(obj as TableViewDescription);

		/// <summary>
		/// Reports whether the stored value for one member is stale given the families now typed
		/// for it; the member is found by value equality with the registered descriptors.
		/// </summary>
		public bool NeedRebuild(
			DescriptionMember member
			, ReadOnlySet<(FamilyId, Type)> typedFamilies
			)
		{
			if(member.Equals(new (typeof(IViewPath), PresenceType.Mandatory)))
				return false;

			if(member.Equals(new (typeof(IViewDocumentFilter), PresenceType.ZeroOrMultiple)))
			{
				// No rebuild only when both sides are empty: 0 typed and 0 stored gives false,
				// while 0 typed with 2 stored filters gives true, as does any non-empty set.
				return (typedFamilies.Count != 0) || (this.FilteringFamilies.Count != 0);
			}

			if(member.Equals(new (typeof(ICurrentTableViewProfile), PresenceType.Mandatory)))
				return false;
			// The path, the profile and any unmatched member never ask for a rebuild.
			return false;
		}

		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members)
		{
			// The filter list arrives as facades and is cast to IViewDocumentFilter; a member of
			// another runtime type makes an explicit cast throw InvalidCastException.
			return new TableViewDescription(
				id
				, viewType
				, (IViewPath)members[0]
				, FamilyFacadeExtensions.Cast<IViewDocumentFilter>((IReadOnlyList<IFamilyFacadeBase>)members[1])
				, (ICurrentTableViewProfile)members[2]
			);
		}
	}
}
#pragma warning restore CS0436 // Type conflicts with imported type
#nullable restore
