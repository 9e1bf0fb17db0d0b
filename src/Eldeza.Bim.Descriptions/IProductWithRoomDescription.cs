/*
 * Declares a product description that pairs a Presence-wrapped room with an Absence-wrapped
 * non-model product.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithRoomDescription : IProductDescription
{
    Presence<IRoom> RoomPresence { get; }

    Absence<INonModelProduct> NonModelProductAbsence { get; }
}
