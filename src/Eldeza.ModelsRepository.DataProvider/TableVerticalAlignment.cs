/*
 * Three vertical alignments for table content, numbered implicitly from zero.
 */
namespace Eldeza.ModelsRepository.DataProvider;

public enum TableVerticalAlignment
{
    Top,

    Center,

    Bottom
}
