/*
 * Maps a Layer value to a layer name, with a flag that distinguishes 2D documents.
 */
namespace Eldeza.CadViewEntities.Layers
{
    public interface IConcurrentLayerNameProvider
    {
        string GetLayerName(Layer layer, bool is2DDocument);
    }
}
