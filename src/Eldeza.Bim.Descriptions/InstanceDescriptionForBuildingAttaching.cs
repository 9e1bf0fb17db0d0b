/*
 * Describes a product instance by the one level family it is attached to, so the description
 * system can create and check it. The static constructor registers one always-transferable ILevel
 * member under IInstanceDescriptionForBuildingAttaching, together with CreateFromMembers, which
 * turns the supplied member values back into an instance. NeedRebuild then tells whether a later
 * set of level families still matches the stored one.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Levels;
using System.Collections.Generic;
using System;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceDescriptionForBuildingAttaching : ProductInstanceDescriptionBase, IInstanceDescriptionForBuildingAttaching, IEquatable<InstanceDescriptionForBuildingAttaching>, INeedRebuildProvider
    {
        public InstanceDescriptionForBuildingAttaching(ProductInstanceId id,
			Presence<ILevel> LevelPresence) : base(id)
        {
        	
            this.LevelPresence = LevelPresence;
        }
        
        /// <summary>
        /// Runs once, before the type is first used, so the registration exists only after
        /// something touches this class. The order of the member array fixes the index each value
        /// takes in CreateFromMembers.
        /// </summary>
        static InstanceDescriptionForBuildingAttaching()
        {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IInstanceDescriptionForBuildingAttaching), new InstanceDescriptionInfo(new DescriptionMember[]
            {
				new(typeof(ILevel), PresenceType.AlwaysTransferrable),
            }, CreateFromMembers));
        }
        
        public Presence<ILevel> LevelPresence { get; }
        
        public bool Equals(InstanceDescriptionForBuildingAttaching other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (GetType() != other.GetType())
                return false;
            return Id.Equals(other.Id) &&
                   LevelPresence.Equals(other.LevelPresence);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InstanceDescriptionForBuildingAttaching);
        }
        
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
        	if(member.Equals(new DescriptionMember(typeof(ILevel), PresenceType.AlwaysTransferrable)))
        	{
        		// Asks for a rebuild unless exactly one level family is given and its id equals
        		// the stored one; the Type half of the pair is not compared. Example: with stored
        		// id L1, the set {(L1, t)} gives false, while {} or {(L1, t), (L2, t)} gives true.
        		if(typedFamilies.Count != 1)
                    return true;
                var typedFamily = typedFamilies.Single();
                if(LevelPresence.Id != typedFamily.Item1)
                    return true;
                return false;
        	}
        	// Any member other than the registered ILevel one never triggers a rebuild.
        	return false;
        }
        
        private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
        {
            return new InstanceDescriptionForBuildingAttaching(id,
				new Presence<ILevel>((((FamilyId id, Type type))members[0]).id, (((FamilyId id, Type type))members[0]).type));
        }
    }
}
