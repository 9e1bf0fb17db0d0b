/*
 * Tracks, for one view, which product instances are hidden by each blanket object type, keeping
 * one HashSet per type. GetHiddenObjects maps a BlanketObjectType to its set, and every other
 * member goes through it. The two Has... queries loop over every enum value, so one reports
 * whether any type has entries at all and the other whether any type holds a given instance.
 * Instances are stored per type, so the same id can sit in both sets at once.
 */
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;

using Eldeza.CollectionsObjectPools;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Contains information about all
    /// fake hidden objects (not DWG based hidden objects)
    /// belonging to a certain View.
    /// </summary>
    /// <remarks>
    /// Currently, the only types of
    /// fake hidden objects are those hidden entirely
    /// by the user, and those hidden by hiding the entire
    /// view template.
    /// </remarks>
    internal sealed class BlanketObjectsOfView
    {
        private readonly HashSet<ProductInstanceId> _userDefinedHiddenObjects = new HashSet<ProductInstanceId>();
        private readonly HashSet<ProductInstanceId> _dwgViewTemplateHiddenObjects = new HashSet<ProductInstanceId>();

        
        /// <summary>
        /// All values of the enum, read once. A value with no case in GetHiddenObjects would make
        /// both Has... queries throw ArgumentOutOfRangeException, so a new enum value needs a
        /// matching set.
        /// </summary>
        private static readonly BlanketObjectType[] BlanketObjectTypes = Enum.GetValues<BlanketObjectType>();

        public BlanketObjectsOfView(ViewId viewId)
        {
            ViewId = viewId;
        }

        public ViewId ViewId
        {
            get;
        }

        public bool HasAnyBlanketObjects()
        {
            foreach (var blanketObjectType in BlanketObjectTypes)
            {
                if (!GetHiddenObjects(blanketObjectType).IsEmpty())
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasAnyBlanketObjectsForProductInstance(
            ProductInstanceId productInstanceId)
        {
            foreach (var blanketObjectType in BlanketObjectTypes)
            {
                if (GetHiddenObjects(blanketObjectType).Contains(productInstanceId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the type's set through ReadOnlySet, so callers can read it but not add to or
        /// remove from it through this result.
        /// </summary>
        public ReadOnlySet<ProductInstanceId> GetInstancesHiddenByBlanketObjectOfType(
            BlanketObjectType type)
        {
            return GetHiddenObjects(type);
        }

        /// <summary>
        /// Adding an id that is already in the set, or removing one that is absent, leaves the set
        /// unchanged, since HashSet Add and Remove ignore these cases.
        /// </summary>
        public void AddBlanketObject(
            ProductInstanceId hiddenObjectId,
            BlanketObjectType type)
        {
            GetHiddenObjects(type).Add(hiddenObjectId);
        }

        public void RemoveBlanketObject(
            ProductInstanceId hiddenObjectId,
            BlanketObjectType type)
        {
            GetHiddenObjects(type).Remove(hiddenObjectId);
        }

        private HashSet<ProductInstanceId> GetHiddenObjects(
            BlanketObjectType blanketObjectType)
        {
            return blanketObjectType switch
            {
                BlanketObjectType.UserDefined => _userDefinedHiddenObjects,
                BlanketObjectType.ViewTemplateDefined => _dwgViewTemplateHiddenObjects,

                #region Default

                _ => throw new ArgumentOutOfRangeException(nameof(blanketObjectType), blanketObjectType, null)

                #endregion
            };
        }
    }
}
