/*
 * Bundles the sources to clone, each with an optional matrix, with the destination product and the
 * views cloning context.
 */
using Eldeza.ServerUtils.CloningPreprocessing;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Cloning;

internal readonly record struct CloningMultipleObjectsData(
    ConstantList<CloneSourceWithTransformation> CloneSources,
    IProduct DestinationProduct,
    ViewsCloningContext ViewsCloningContext);
