/*
 * Value-equal pair of a title block form and a table flag.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Reactors.Documentation;

internal readonly record struct SheetStamp(StampTitleBlockForm Form, bool HasTable);
