/*
 * Declares a factory for sphere tessellators with given horizontal and vertical line counts.
 */
namespace Eldeza.CadViewDocuments;

public interface IConcurrentSphereTessellatorFactory
{
  ISphereTessellator Create(
    int horizontalLines,
    int verticalLines
  );
}
