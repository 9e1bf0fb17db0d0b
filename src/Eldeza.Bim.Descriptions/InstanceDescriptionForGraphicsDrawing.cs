/*
 * Describes a product instance for drawing by three inputs: one space graphic model family, an
 * optional current system selection and an ordered list of drawable families. The static
 * constructor registers these members in that order, with CreateFromMembers as the factory that
 * rebuilds an instance from values supplied in the same order. NeedRebuild compares one member's
 * current families with what the instance holds. Equals compares the id and all three members, and
 * it compares the list element by element.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;
using System;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Linq;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Collections.Enumerators;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceDescriptionForGraphicsDrawing : ProductInstanceDescriptionBase, IInstanceDescriptionForGraphicsDrawing, IEquatable<InstanceDescriptionForGraphicsDrawing>, INeedRebuildProvider
    {
        public InstanceDescriptionForGraphicsDrawing(ProductInstanceId id,
			Presence<ISpaceGraphicModel> SpaceGraphicModelPresence,
			ICurrentSystemSelection? CurrentSystemSelection,
			IReadOnlyList<Presence<IDrawable>> DrawableFamilies) : base(id)
        {
        	
            this.SpaceGraphicModelPresence = SpaceGraphicModelPresence;
            this.CurrentSystemSelection = CurrentSystemSelection;
            this.DrawableFamilies = DrawableFamilies;
        }
        
        /// <summary>
        /// Member order here is the contract with CreateFromMembers: index 0 is the graphic model,
        /// 1 the system selection and 2 the drawables.
        /// </summary>
        static InstanceDescriptionForGraphicsDrawing()
        {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IInstanceDescriptionForGraphicsDrawing), new InstanceDescriptionInfo(new DescriptionMember[]
            {
				new(typeof(ISpaceGraphicModel), PresenceType.AlwaysTransferrable),
				new(typeof(ICurrentSystemSelection), PresenceType.AbsentIfEmpty),
				new(typeof(IDrawable), PresenceType.AlwaysTransferrableCollection),
            }, CreateFromMembers));
        }
        
        public Presence<ISpaceGraphicModel> SpaceGraphicModelPresence { get; }
		
		public ICurrentSystemSelection? CurrentSystemSelection { get; }
		
        public IReadOnlyList<Presence<IDrawable>> DrawableFamilies { get; }
        
        public bool Equals(InstanceDescriptionForGraphicsDrawing other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (GetType() != other.GetType())
                return false;
            return Id.Equals(other.Id) &&
                   SpaceGraphicModelPresence.Equals(other.SpaceGraphicModelPresence) &&
                   Equals(CurrentSystemSelection, other.CurrentSystemSelection) &&
                   DrawableFamilies.SequenceEqual(other.DrawableFamilies);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InstanceDescriptionForGraphicsDrawing);
        }
        
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
        	if(member.Equals(new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.AlwaysTransferrable)))
        	{
        		if(typedFamilies.Count != 1)
                    return true;
                var typedFamily = typedFamilies.Single();
                if(SpaceGraphicModelPresence.Id != typedFamily.Item1)
                    return true;
                return false;
        	}
        	if(member.Equals(new DescriptionMember(typeof(ICurrentSystemSelection), PresenceType.AbsentIfEmpty)))
        	{
        		var currentSystemSelection_GeneratedNeedRebuildHandler = CurrentSystemSelection;
                // The stored selection only records presence here. With a selection held, exactly
                // one family is expected, and without one, none. One family with a held selection
                // returns false without comparing ids.
                if(currentSystemSelection_GeneratedNeedRebuildHandler != null && typedFamilies.Count != 1)
                    return true;
                if(currentSystemSelection_GeneratedNeedRebuildHandler == null && typedFamilies.Count != 0)
                    return true;
                return false;
        	}
        	if(member.Equals(new DescriptionMember(typeof(IDrawable), PresenceType.AlwaysTransferrableCollection)))
        	{
        		// The count check comes first so the indexed loop below cannot run past the end of
        		// DrawableFamilies.
        		if(DrawableFamilies.Count != typedFamilies.Count)
                    return true;
                var index = 0;
                using var enumerator = typedFamilies.GetEnumerator();
                // Ids are matched by position, so the set's enumeration order must follow the
                // stored list. Stored [A, B] against a set that enumerates B then A returns true
                // on the first step.
                while(enumerator.MoveNext())
                {
                    var typedFamily = enumerator.Current;
                    if(DrawableFamilies[index].Id != typedFamily.Item1)
                        return true;
                    index++;
                }
                return false;
        	}
        	return false;
        }
        
        private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
        {
            return new InstanceDescriptionForGraphicsDrawing(id,
				new Presence<ISpaceGraphicModel>((((FamilyId id, Type type))members[0]).id, (((FamilyId id, Type type))members[0]).type),
				FamilyFacadeExtensions.FirstOrDefault<ICurrentSystemSelection>((IReadOnlyList<IFamilyFacadeBase>)members[1]),
				((IReadOnlyList<(FamilyId id, Type type)>)members[2]).Select(idWithType => new Presence<IDrawable>(idWithType.id, idWithType.type)).ToList());
        }
    }
}
