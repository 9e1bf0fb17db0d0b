/*
 * Holds two sets of instance ids, the updated objects and the background objects that intersect
 * them, and merges such results so that no id ends up in both sets. UnionWith builds both sets
 * anew from the two inputs. Empty and IsEmpty give a neutral starting value for merging several
 * results.
 */
using System;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadViewDocuments.Projection
{
    internal readonly record struct BvhUpdateResult
    {
        private readonly ConstantSet<InstanceId> _updatedObjects;

        private readonly ConstantSet<InstanceId> _intersectingBackgroundObjects;

        public BvhUpdateResult(ConstantSet<InstanceId> updatedObjects, ConstantSet<InstanceId> intersectingBackgroundObjects)
        {
            // Rejects sets whose IsValid is false, such as a default-initialized set, so the
            // properties below can be read without further checks.
            Guard.ThrowIf.Argument.IsStructNotInitialized(updatedObjects.IsValid);
            Guard.ThrowIf.Argument.IsStructNotInitialized(intersectingBackgroundObjects.IsValid);

            _updatedObjects = updatedObjects;
            _intersectingBackgroundObjects = intersectingBackgroundObjects;
        }

        public BvhUpdateResult UnionWith(BvhUpdateResult other)
        {
            // The capacity is the sum of both counts, which is the most the merged set can need.
            ConstantSet<InstanceId>.Builder updatedObjectsBuilder = ConstantSet.CreateBuilder<InstanceId>(UpdatedObjects.Count + other.UpdatedObjects.Count);
            updatedObjectsBuilder.AddRangeReadOnly(UpdatedObjects);
            updatedObjectsBuilder.AddRangeReadOnly(other.UpdatedObjects);
            ConstantSet<InstanceId> updatedObjects = updatedObjectsBuilder.MoveToConstant();

            // Background ids are filtered against the merged updated set, not against either
            // input's own set. For example, if this has {A} updated and {B, C} background, and
            // other has {C} updated and {D} background, the result is {A, C} updated and {B, D}
            // background, because C became updated through other.
            ConstantSet<InstanceId>.Builder intersectingBackgroundObjectsBuilder = ConstantSet.CreateBuilder<InstanceId>(IntersectingBackgroundObjects.Count + other.IntersectingBackgroundObjects.Count);
            foreach (InstanceId objectId in IntersectingBackgroundObjects)
            {
                if (!updatedObjects.Contains(objectId))
                {
                    intersectingBackgroundObjectsBuilder.Add(objectId);
                }
            }
            foreach (InstanceId objectId in other.IntersectingBackgroundObjects)
            {
                if (!updatedObjects.Contains(objectId))
                {
                    intersectingBackgroundObjectsBuilder.Add(objectId);
                }
            }
            ConstantSet<InstanceId> intersectingBackgroundObjects = intersectingBackgroundObjectsBuilder.MoveToConstant();

            return new BvhUpdateResult(updatedObjects, intersectingBackgroundObjects);
        }

        public static BvhUpdateResult Empty => new BvhUpdateResult(ConstantSet<InstanceId>.Empty, ConstantSet<InstanceId>.Empty);

        public ConstantSet<InstanceId> UpdatedObjects => _updatedObjects;

        public ConstantSet<InstanceId> IntersectingBackgroundObjects => _intersectingBackgroundObjects;

        public bool IsEmpty => UpdatedObjects.IsEmpty && IntersectingBackgroundObjects.IsEmpty;
    }
}
