/*
 * Immutable, assembly-internal bundle of instance grips plus a set of allowed drawable family
 * instance ids. Both constructors reject collection structs that were never initialised. Leaving
 * out the family set gives it an empty set, and Empty is one shared instance with both collections
 * empty.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadViewDocuments
{
    public sealed class ViewRepresentationGripPack
    {
        internal ViewRepresentationGripPack(ConstantList<InstanceGrip> instanceGrips, ConstantSet<InstanceId> allowedDrawableFamilies)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(instanceGrips.IsValid);
            Guard.ThrowIf.Argument.IsStructNotInitialized(allowedDrawableFamilies.IsValid);

            InstanceGrips = instanceGrips;
            AllowedDrawableFamilies = allowedDrawableFamilies;
        }

        /// <summary>
        /// Uses ConstantSet.Empty rather than a default struct, so AllowedDrawableFamilies stays a
        /// valid set even when no families are given.
        /// </summary>
        internal ViewRepresentationGripPack(ConstantList<InstanceGrip> instanceGrips)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(instanceGrips.IsValid);

            InstanceGrips = instanceGrips;
            AllowedDrawableFamilies = ConstantSet<InstanceId>.Empty;
        }

        #region Static properties & constructors

        /// <summary>
        /// One shared instance, which can be shared safely because both of its collections are
        /// constant.
        /// </summary>
        internal static readonly ViewRepresentationGripPack Empty = new(ConstantList<InstanceGrip>.Empty, ConstantSet<InstanceId>.Empty);

        #endregion


        #region Internal properties

        internal ConstantList<InstanceGrip> InstanceGrips { get; }

        #endregion


        #region Internal properties

        internal ConstantSet<InstanceId> AllowedDrawableFamilies { get; }

        #endregion
    }
}
