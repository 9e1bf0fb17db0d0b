/*
 * Contract for a source of unsigned integer indices, one per Next call.
 */
namespace Eldeza.CadContextMenu;

public interface IIndexFactory
{
    uint Next();
}
