/*
 * Describes a product instance whose height follows a level mark, using three values: its current
 * level, a global transformation matrix family, and a space graphic model family held as the local
 * transformation. The static constructor registers these three members in that order with
 * CreateFromMembers, which casts the supplied values back into an instance. NeedRebuild reports
 * whether a member's current families differ from what is stored. Equals compares the id and all
 * three members.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;
using System;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceDescriptionForHeightFromLevelMarkAttaching : ProductInstanceDescriptionBase, IInstanceDescriptionForHeightFromLevelMarkAttaching, IEquatable<InstanceDescriptionForHeightFromLevelMarkAttaching>, INeedRebuildProvider
    {
        /// <summary>
        /// Equals calls CurrentLevel.Equals, so CurrentLevel has to be non-null; it is registered
        /// as MustBePresent.
        /// </summary>
        public InstanceDescriptionForHeightFromLevelMarkAttaching(ProductInstanceId id,
			IProductCurrentLevel CurrentLevel,
			Presence<IGlobalTransformationMatrix> GlobalTransformationPresence,
			Presence<ISpaceGraphicModel> LocalTransformationPresence) : base(id)
        {
        	
            this.CurrentLevel = CurrentLevel;
            this.GlobalTransformationPresence = GlobalTransformationPresence;
            this.LocalTransformationPresence = LocalTransformationPresence;
        }
        
        static InstanceDescriptionForHeightFromLevelMarkAttaching()
        {
            // The level is registered as MustBePresent and passed as the value itself. The two
            // AlwaysTransferrable members are passed as (FamilyId, Type) pairs. CreateFromMembers
            // relies on both this order and these shapes.
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IInstanceDescriptionForHeightFromLevelMarkAttaching), new InstanceDescriptionInfo(new DescriptionMember[]
            {
				new(typeof(IProductCurrentLevel), PresenceType.MustBePresent),
				new(typeof(IGlobalTransformationMatrix), PresenceType.AlwaysTransferrable),
				new(typeof(ISpaceGraphicModel), PresenceType.AlwaysTransferrable),
            }, CreateFromMembers));
        }
        
        public IProductCurrentLevel CurrentLevel { get; }
        
        public Presence<IGlobalTransformationMatrix> GlobalTransformationPresence { get; }
        
        public Presence<ISpaceGraphicModel> LocalTransformationPresence { get; }
        
        public bool Equals(InstanceDescriptionForHeightFromLevelMarkAttaching other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (GetType() != other.GetType())
                return false;
            return Id.Equals(other.Id) &&
                   CurrentLevel.Equals(other.CurrentLevel) &&
                   GlobalTransformationPresence.Equals(other.GlobalTransformationPresence) &&
                   LocalTransformationPresence.Equals(other.LocalTransformationPresence);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InstanceDescriptionForHeightFromLevelMarkAttaching);
        }
        
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
        	// A MustBePresent level never asks for a rebuild, whatever families are given.
        	if(member.Equals(new DescriptionMember(typeof(IProductCurrentLevel), PresenceType.MustBePresent)))
        	{
                return false;
        	}
        	if(member.Equals(new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.AlwaysTransferrable)))
        	{
        		// Asks for a rebuild unless the set holds exactly one family whose id equals
        		// GlobalTransformationPresence.Id; Type is ignored. Example: with stored G1, the
        		// set {(G1, t)} returns false and {(G2, t)} returns true.
        		if(typedFamilies.Count != 1)
                    return true;
                var typedFamily = typedFamilies.Single();
                if(GlobalTransformationPresence.Id != typedFamily.Item1)
                    return true;
                return false;
        	}
        	// ISpaceGraphicModel is checked against LocalTransformationPresence by the same
        	// single-family rule.
        	if(member.Equals(new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.AlwaysTransferrable)))
        	{
        		if(typedFamilies.Count != 1)
                    return true;
                var typedFamily = typedFamilies.Single();
                if(LocalTransformationPresence.Id != typedFamily.Item1)
                    return true;
                return false;
        	}
        	return false;
        }
        
        private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
        {
            return new InstanceDescriptionForHeightFromLevelMarkAttaching(id,
				(IProductCurrentLevel)members[0],
				new Presence<IGlobalTransformationMatrix>((((FamilyId id, Type type))members[1]).id, (((FamilyId id, Type type))members[1]).type),
				new Presence<ISpaceGraphicModel>((((FamilyId id, Type type))members[2]).id, (((FamilyId id, Type type))members[2]).type));
        }
    }
}
