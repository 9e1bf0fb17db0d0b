/*
 * Pops the geometry's model transform on Dispose, so a using block placed after a push undoes it.
 * This struct never pushes a transform itself.
 */
using Prisarix.Common.Guard;


namespace Eldeza.CadViewEntities;

public readonly ref struct PushModelTransformationCookie
{
    private readonly IGiGeometry _geometry;

    public PushModelTransformationCookie(IGiGeometry geometry)
    {
        Guard.ThrowIf.Argument.IsNull(geometry);
        _geometry = geometry;
    }

    public void Dispose()
    {
        _geometry?.PopModelTransform();
    }
}
