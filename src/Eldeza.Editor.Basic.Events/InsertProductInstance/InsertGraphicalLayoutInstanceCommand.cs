/*
 * Request to insert an instance of a graphical layout of a given kind into a destination product,
 * placed by a transformation in a view, yielding the new ProductInstanceId. Destination and
 * transformation go to the InsertionToProductCommand base, while ViewId is what this class exposes
 * for IPlaceInView.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.InsertProductInstance;

public sealed class InsertGraphicalLayoutInstanceCommand :
    InsertionToProductCommand, IPlaceInView, IFallibleRepositoryCommand<ProductInstanceId>
{
    public InsertGraphicalLayoutInstanceCommand(GraphicalLayoutKind layoutKind, ModelId destinationProductId,
                                                TransformationMatrix transformation, ViewId viewId)
        : base(destinationProductId, transformation)
    {
        // The base constructor runs before this body, so it receives the transformation before
        // this null guard checks it.
        ThrowIf.Argument.IsNull(transformation);

        LayoutKind = layoutKind;
        ViewId = viewId;
    }

    public string Name
    {
        get { return Strings.InsertGraphicalLayoutInstanceCommand; }
    }

    public GraphicalLayoutKind LayoutKind { get; }

    public ViewId ViewId { get; }
}
