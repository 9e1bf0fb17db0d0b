/*
 * Bundles the six concurrent providers, factories and writer used when view representations are
 * created into one immutable object that travels as a single argument. All six pass through the
 * null guards in the constructor before any is stored. The get-only properties then return the
 * same instances for the object's whole lifetime.
 */
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.CadViewDocuments;

public sealed class RepresentationCreationContext
{
    public RepresentationCreationContext
    (
        IConcurrentProductInstanceLayerProvider productInstanceLayerProvider,
        IConcurrentClipSourceBlockProvider clipSourceBlockProvider,
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
        IConcurrentTableInStampLayoutWriter tableInStampLayoutWriter,
        IConcurrentJointElementGripsProvider jointElementGripsProvider
    )
    {
        // Every dependency is checked by the null guard before the first assignment, so no
        // property is set until all six have passed.
        Guard.ThrowIf.Argument.IsNull(productInstanceLayerProvider, nameof(productInstanceLayerProvider));
        Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider, nameof(clipSourceBlockProvider));
        Guard.ThrowIf.Argument.IsNull(tableReferenceBlockPreparerFactory, nameof(tableReferenceBlockPreparerFactory));
        Guard.ThrowIf.Argument.IsNull(documentationRegisterBlockPreparerFactory, nameof(documentationRegisterBlockPreparerFactory));
        Guard.ThrowIf.Argument.IsNull(tableInStampLayoutWriter, nameof(tableInStampLayoutWriter));
        Guard.ThrowIf.Argument.IsNull(jointElementGripsProvider, nameof(jointElementGripsProvider));
        ProductInstanceLayerProvider = productInstanceLayerProvider;
        ClipSourceBlockProvider = clipSourceBlockProvider;
        TableReferenceBlockPreparerFactory = tableReferenceBlockPreparerFactory;
        DocumentationRegisterBlockPreparerFactory = documentationRegisterBlockPreparerFactory;
        TableInStampLayoutWriter = tableInStampLayoutWriter;
        JointElementGripsProvider = jointElementGripsProvider;
    }
    /// <summary>
    /// These are get-only and set once in the constructor, so every read returns the instance
    /// passed in and the references never change afterwards.
    /// </summary>
    public IConcurrentProductInstanceLayerProvider ProductInstanceLayerProvider { get; }
    public IConcurrentClipSourceBlockProvider ClipSourceBlockProvider { get; }
    public IConcurrentTableReferenceBlockPreparerFactory TableReferenceBlockPreparerFactory { get; }
    public IConcurrentDocumentationRegisterBlockPreparerFactory DocumentationRegisterBlockPreparerFactory { get; }
    public IConcurrentTableInStampLayoutWriter TableInStampLayoutWriter { get; }
    public IConcurrentJointElementGripsProvider JointElementGripsProvider { get; }
}
