/*
 * Describes a template DWG view as its id and view type plus unique graphic symbols and leaders
 * held as id-and-type presences, zero or more template leader references, and mandatory DWG view
 * parameters. The static constructor registers this four-member layout with a factory under
 * ITemplateDwgViewDescription. The factory rebuilds an instance from a positional member list.
 * NeedRebuild compares stored members with newly typed family sets so callers can tell when to
 * recreate the description.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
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
	public sealed class TemplateDwgViewDescription : ViewDescriptionBase, ITemplateDwgViewDescription, IEquatable<TemplateDwgViewDescription>, INeedRebuildProvider
	{
		public TemplateDwgViewDescription(
			RepositoryObjectId id
			, Type viewType
			, IReadOnlyList<Presence<IGraphicSymbol>> GraphicSymbols
			, IReadOnlyList<Presence<ILeaderBase>> Leaders
			, IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences
			, IDwgViewParameters DwgViewParameters
			)
				: base(
						id
						, viewType
					)
		{
			this.GraphicSymbols = GraphicSymbols;
			this.Leaders = Leaders;
			this.TemplateLeaderReferences = TemplateLeaderReferences;
			this.DwgViewParameters = DwgViewParameters;
		}

		public IReadOnlyList<Presence<IGraphicSymbol>> GraphicSymbols { get; }
		public IReadOnlyList<Presence<ILeaderBase>> Leaders { get; }
		public IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences { get; }
		public IDwgViewParameters DwgViewParameters { get; }
		
		static TemplateDwgViewDescription()
		{
			// Entry order fixes the indexes used in CreateFromMembers: symbols 0, leaders 1,
			// leader references 2, parameters 3.
			GeneratedDescriptionsMap<ViewDescriptionInfo>
			.AddDescription(
				typeof(ITemplateDwgViewDescription)
				, new ViewDescriptionInfo(
					new DescriptionMember[]
					{
						  new DescriptionMember(
							  typeof(IGraphicSymbol)
							  , PresenceType.ZeroOrMultipleAndUnique
							  )
						, new DescriptionMember(
							  typeof(ILeaderBase)
							  , PresenceType.ZeroOrMultipleAndUnique
							  )
						, new DescriptionMember(
							  typeof(ITemplateLeaderReference)
							  , PresenceType.ZeroOrMultiple
							  )
						, new DescriptionMember(
							  typeof(IDwgViewParameters)
							  , PresenceType.Mandatory
							  )
					}
					, CreateFromMembers
					));
		}

		public bool Equals(TemplateDwgViewDescription? other)
		{
			if (other is null)
				return false;

			if (object.ReferenceEquals(this, other))
				return true;

			if (this.GetType() != other.GetType())
				return false;

			// All three lists are compared in order, so a reordering alone breaks equality.
			return
				this.Id.Equals(other.Id)
				&& this.ViewType == other.ViewType
				&& this.GraphicSymbols.SequenceEqual(other.GraphicSymbols)
				&& this.Leaders.SequenceEqual(other.Leaders)
				&& this.TemplateLeaderReferences.SequenceEqual(other.TemplateLeaderReferences)
				&& this.DwgViewParameters.Equals(other.DwgViewParameters)
				;
		}

		public override bool Equals(object? obj) => this.Equals(obj as TemplateDwgViewDescription);

		/// <summary>
		/// Each registered member has its own staleness rule; a member matching none of them
		/// returns false.
		/// </summary>
		public bool NeedRebuild(
			DescriptionMember member
			, ReadOnlySet<(FamilyId, Type)> typedFamilies
			)
		{
			if(member.Equals(new (typeof(IGraphicSymbol), PresenceType.ZeroOrMultipleAndUnique)))
			{
				// A size mismatch needs no further check; for example 3 stored symbols against 2
				// typed families returns true at once.
				if(this.GraphicSymbols.Count != typedFamilies.Count)
					return true;
				var index = 0;
				// Ids are matched by position in the set's enumeration order, so stored ids A,B
				// against a set enumerating A,B give false, but B,A give true. The type half of
				// each pair is not compared.
				foreach(var idWithType in typedFamilies)
				{
					if(this.GraphicSymbols[index].Id != idWithType.Item1)
					    return true;
					++index;
				}
				return false;
			}

			if(member.Equals(new (typeof(ILeaderBase), PresenceType.ZeroOrMultipleAndUnique)))
			{
				// Same count-then-position rule as for graphic symbols, applied to leaders.
				if(this.Leaders.Count != typedFamilies.Count)
					return true;
				var index = 0;
				foreach(var idWithType in typedFamilies)
				{
					if(this.Leaders[index].Id != idWithType.Item1)
					    return true;
					++index;
				}
				return false;
			}

			if(member.Equals(new (typeof(ITemplateLeaderReference), PresenceType.ZeroOrMultiple)))
			{
				// As with other zero-or-multiple members, only an empty set with no stored
				// references avoids a rebuild.
				return (typedFamilies.Count != 0) || (this.TemplateLeaderReferences.Count != 0);
			}

			// Parameters never force a rebuild.
			if(member.Equals(new (typeof(IDwgViewParameters), PresenceType.Mandatory)))
				return false;
			return false;
		}

		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members)
		{
			// Unique members arrive as lists of (FamilyId, Type) pairs and become presences. The
			// zero-or-multiple member arrives as facades that are cast. The mandatory parameters
			// arrive as the object itself.
			return new TemplateDwgViewDescription(
				id
				, viewType
				, ((IReadOnlyList<(FamilyId, Type)>)members[0]).Select(idWithType => new Presence<IGraphicSymbol>(idWithType.Item1, idWithType.Item2)).ToList()
				, ((IReadOnlyList<(FamilyId, Type)>)members[1]).Select(idWithType => new Presence<ILeaderBase>(idWithType.Item1, idWithType.Item2)).ToList()
				, FamilyFacadeExtensions.Cast<ITemplateLeaderReference>((IReadOnlyList<IFamilyFacadeBase>)members[2])
				, (IDwgViewParameters)members[3]
			);
		}
	}
}
#pragma warning restore CS0436 // Type conflicts with imported type
#nullable restore
