/*
 * Describes a product instance by a global transformation matrix that must be present and an
 * optional space connection point. The static constructor registers both members, matrix first,
 * with CreateFromMembers, which builds an instance from values given in that order. NeedRebuild
 * and Equals then compare a new state against the stored one.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;
using System;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class InstanceDescriptionForJointElementGripGroupCache : ProductInstanceDescriptionBase, IInstanceDescriptionForJointElementGripGroupCache, IEquatable<InstanceDescriptionForJointElementGripGroupCache>, INeedRebuildProvider
    {
        /// <summary>
        /// ConnectionPoint may be null when the point is absent. Equals dereferences
        /// GlobalTransformationMatrix, so it has to be non-null.
        /// </summary>
        public InstanceDescriptionForJointElementGripGroupCache(ProductInstanceId id,
			IGlobalTransformationMatrix GlobalTransformationMatrix,
			ISpaceConnectionPoint? ConnectionPoint) : base(id)
        {
        	
            this.GlobalTransformationMatrix = GlobalTransformationMatrix;
            this.ConnectionPoint = ConnectionPoint;
        }
        
        static InstanceDescriptionForJointElementGripGroupCache()
        {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IInstanceDescriptionForJointElementGripGroupCache), new InstanceDescriptionInfo(new DescriptionMember[]
            {
				new(typeof(IGlobalTransformationMatrix), PresenceType.MustBePresent),
				new(typeof(ISpaceConnectionPoint), PresenceType.AbsentIfEmpty),
            }, CreateFromMembers));
        }
        
        public IGlobalTransformationMatrix GlobalTransformationMatrix { get; }
		
		public ISpaceConnectionPoint? ConnectionPoint { get; }
		
        public bool Equals(InstanceDescriptionForJointElementGripGroupCache other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (GetType() != other.GetType())
                return false;
            return Id.Equals(other.Id) &&
                   GlobalTransformationMatrix.Equals(other.GlobalTransformationMatrix) &&
                   Equals(ConnectionPoint, other.ConnectionPoint);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InstanceDescriptionForJointElementGripGroupCache);
        }
        
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
        	// The must-be-present matrix never triggers a rebuild.
        	if(member.Equals(new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.MustBePresent)))
        	{
                return false;
        	}
        	if(member.Equals(new DescriptionMember(typeof(ISpaceConnectionPoint), PresenceType.AbsentIfEmpty)))
        	{
        		var connectionPoint_GeneratedNeedRebuildHandler = ConnectionPoint;
                // Only presence is tracked: a stored point needs exactly one family, and no stored
                // point needs none. Example: a null stored point with one family returns true,
                // while a stored point with one family returns false without any id being
                // compared.
                if(connectionPoint_GeneratedNeedRebuildHandler != null && typedFamilies.Count != 1)
                    return true;
                if(connectionPoint_GeneratedNeedRebuildHandler == null && typedFamilies.Count != 0)
                    return true;
                return false;
        	}
        	// Members not registered above never trigger a rebuild.
        	return false;
        }
        
        private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
        {
            return new InstanceDescriptionForJointElementGripGroupCache(id,
				(IGlobalTransformationMatrix)members[0],
				FamilyFacadeExtensions.FirstOrDefault<ISpaceConnectionPoint>((IReadOnlyList<IFamilyFacadeBase>)members[1]));
        }
    }
}
