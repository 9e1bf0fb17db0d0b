/*
 * Layer provider whose lookups always fail, used when building previews so that no product
 * instance gets an overridden or user-defined layer name.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;


internal sealed class NullProductInstanceLayerProvider : IConcurrentProductInstanceLayerProvider
{
    /// <summary>
    /// It holds no state, so one shared instance serves all callers, and the private constructor
    /// prevents other instances.
    /// </summary>
    public static readonly NullProductInstanceLayerProvider Instance = new NullProductInstanceLayerProvider();

    private NullProductInstanceLayerProvider()
    {
    }

    public bool TryGetOverridenLayerName(
        ProductInstanceId productInstanceId,
        ViewId viewId,
        bool is2DDocument,
        [MaybeNullWhen(false)] out string layerName)
    {
        // Both methods set the name to null and return false, whatever the arguments.
        layerName = null;
        return false;
    }

    public bool TryGetUserDefinedLayerName(
        ProductInstanceId productInstanceId,
        ViewId viewId,
        [MaybeNullWhen(false)] out string layerName)
    {
        layerName = null;
        return false;
    }
}
