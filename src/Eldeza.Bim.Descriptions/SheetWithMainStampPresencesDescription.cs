/*
 * Describes a sheet view by one required documentation sheet, any number of main stamps and a view
 * path, handing the shared descriptions map that shape and a factory. Sheet and stamps are stored
 * as presences of family id and type, which lets NeedRebuild compare a resolved family set by id;
 * the path is carried but never triggers a rebuild.
 */
#nullable enable

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Eldeza.Bim.Descriptions {
	[GeneratedDescriptionImplementation]
	public sealed class SheetWithMainStampPresencesDescription : ViewDescriptionBase, ISheetWithMainStampPresencesDescription, IEquatable<SheetWithMainStampPresencesDescription>, INeedRebuildProvider {
		static SheetWithMainStampPresencesDescription() {
			// CreateFromMembers reads this order: 0 sheet, 1 stamps, 2 path.
			GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(typeof(ISheetWithMainStampPresencesDescription), new ViewDescriptionInfo(new DescriptionMember[] {
				new DescriptionMember(typeof(IDocumentationSheet), PresenceType.SingleRequired),
				new DescriptionMember(typeof(IMainStamp), PresenceType.Multiple),
				new DescriptionMember(typeof(IViewPath), PresenceType.Single),
}, CreateFromMembers));
		}
		public SheetWithMainStampPresencesDescription(RepositoryObjectId id, Type viewType, Presence<IDocumentationSheet> @DocumentationSheetPresence, IReadOnlyList<Presence<IMainStamp>> @MainStampPresences, IViewPath @Path) : base(id, viewType) {
			this.DocumentationSheetPresence = DocumentationSheetPresence;
			this.MainStampPresences = MainStampPresences;
			this.Path = Path;
		}
		public Presence<IDocumentationSheet> DocumentationSheetPresence { get; }
		/// <summary>
		/// Order matters here: Equals compares element by element with SequenceEqual and
		/// NeedRebuild matches by position.
		/// </summary>
		public IReadOnlyList<Presence<IMainStamp>> MainStampPresences { get; }
		public IViewPath Path { get; }
		public bool Equals(SheetWithMainStampPresencesDescription? other) {
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			return
				Id.Equals(other.Id) &&
				ViewType == other.ViewType &&
				DocumentationSheetPresence.Equals(other.DocumentationSheetPresence) &&
				MainStampPresences.SequenceEqual(other.MainStampPresences) &&
				Path.Equals(other.Path);
		}
		public override bool Equals(object? obj) => Equals(obj as SheetWithMainStampPresencesDescription);
		public bool NeedRebuild(DescriptionMember member, ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies) {
			// The sheet needs exactly one family whose id equals the stored one; none, two, or a
			// different id all return true.
			if(member.Equals(new DescriptionMember(typeof(IDocumentationSheet), PresenceType.SingleRequired))) {
				if(typedFamilies.Count != 1)
					return true;
				var typedFamily = typedFamilies.Single();
				if(this.DocumentationSheetPresence.Id != typedFamily.Item1)
					return true;
				return false;
			}
			// Stamps match only when the counts agree and the i-th id from the set equals the i-th
			// stored id, so the answer depends on the set enumerating in the list's order. For
			// example, stored [A, B] against a set yielding A then C fails at index 1. Types are
			// never compared.
			if(member.Equals(new DescriptionMember(typeof(IMainStamp), PresenceType.Multiple))) {
				if(MainStampPresences.Count != typedFamilies.Count)
					return true;
				var i = 0;
				foreach(var idWithType in typedFamilies) {
					if(MainStampPresences[i].Id != idWithType.Item1)
						return true;
					++i;
				}
				return false;
			}
			if(member.Equals(new DescriptionMember(typeof(IViewPath), PresenceType.Single)))
				return false;
			return false;
		}
		/// <summary>
		/// Member 0 is one (id, type) tuple and member 1 a list of them; each becomes a Presence,
		/// with the stamps copied into a new list.
		/// </summary>
		private static IViewDescription CreateFromMembers(RepositoryObjectId id, Type viewType, IReadOnlyList<object> members) => new SheetWithMainStampPresencesDescription(id, viewType, new Presence<IDocumentationSheet>(((ValueTuple<FamilyId, Type>)members[0]).Item1, ((ValueTuple<FamilyId, Type>)members[0]).Item2), ((IReadOnlyList<(FamilyId, Type)>)members[1]).Select<(FamilyId, Type), Presence<IMainStamp>>(idWithType => new Presence<IMainStamp>(idWithType.Item1, idWithType.Item2)).ToList(), (IViewPath)members[2]);
	}
}
