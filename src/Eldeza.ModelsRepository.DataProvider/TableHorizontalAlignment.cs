/*
 * Three horizontal alignments for table content, numbered implicitly from zero.
 */
namespace Eldeza.ModelsRepository.DataProvider;

public enum TableHorizontalAlignment
{
    Left,

    Center,

    Right
}
