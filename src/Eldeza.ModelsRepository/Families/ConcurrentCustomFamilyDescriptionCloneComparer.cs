/*
 * Decides whether two read-only custom family descriptions count as the same object during
 * concurrent cloning, by comparing their facade ids alone.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.CloneComparer;

namespace Eldeza.ModelsRepository.Families
{
    /// <summary>
    /// One instance is shared within each lifetime scope carrying the application lifetime tag.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
    public sealed class ConcurrentCustomFamilyDescriptionCloneComparer : ConcurrentObjectCloneComparer<IReadOnlyCustomFamilyDescription>
    {
        protected override bool CompareObjects(IReadOnlyCustomFamilyDescription sourceObject, IReadOnlyCustomFamilyDescription destinationObject)
        {
            // The destination is checked before the source, so when both are null the error names
            // destinationObject.
            Guard.ThrowIf.Argument.IsNull(destinationObject, nameof(destinationObject));
            Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));

            return sourceObject.FacadeId == destinationObject.FacadeId;
        }
    }
}
