/*
 * Request to insert an instance of one product into another, placed by a transformation in a view,
 * yielding the new ProductInstanceId. The destination id and transformation go to the
 * InsertionToProductCommand base; the inserted product id, view, insert-point flag and insertion
 * details are kept on this class.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.InsertProductInstance;

public sealed class InsertProductInstanceCommand :
    InsertionToProductCommand, IPlaceInView, IFallibleRepositoryCommand<ProductInstanceId>
{
    public InsertProductInstanceCommand(ModelId insertedProductId, ModelId destinationProductId,
                                        TransformationMatrix transformation, ViewId viewId,
                                        bool canFixInsertPointByCurrentConstruction,
                                        InsertionDetails details)
        : base(destinationProductId, transformation)
    {
        ThrowIf.Argument.IsNull(transformation);
        // Transformation and details are guarded, the transformation only after the base
        // constructor has already received it; the inserted product id and view id are stored as
        // given.
        ThrowIf.Argument.IsNull(details);
            
        InsertedProductId = insertedProductId;
        ViewId = viewId;
        CanFixInsertPointByCurrentConstruction = canFixInsertPointByCurrentConstruction;
        Details = details;
    }

    public string Name
    {
        get { return Strings.InsertProductInstanceCommand; }
    }
    
    public ModelId InsertedProductId { get; }

    public ViewId ViewId { get; }

    public bool CanFixInsertPointByCurrentConstruction { get; }
    
    public InsertionDetails Details { get; }
}
