/*
 * Declares turning a radius into a sphere mesh.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

public interface ISphereTessellator
{
  Eldeza.Mesh.Mesh Tessellate(Length radius);
}
