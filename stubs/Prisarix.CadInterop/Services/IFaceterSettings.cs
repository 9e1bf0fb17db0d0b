// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the faceting tolerances the host's mesh converter asks for.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// How closely the meshes the host makes of an entity's surfaces follow them: the largest distance of a mesh face
    /// from its surface (drawing units) and the largest angle between neighbouring face normals (degrees).
    /// </summary>
    public interface IFaceterSettings
    {
        double GetFaceterDevSurface(CadEnvironment cadEnvironment);

        double GetFaceterDevNormal(CadEnvironment cadEnvironment);
    }
}
