/*
 * Tells subscribers which instance now has its detail levels in the cache, once the background
 * build for that instance has finished.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.MeshDetailLevelsStoring
{
    public sealed class DetailLevelsAreReadyEventArgs : EventArgs
    {
        internal DetailLevelsAreReadyEventArgs(InstanceId entityId)
        {
            EntityId = entityId;
        }

        public InstanceId EntityId { get; }
    }
}
