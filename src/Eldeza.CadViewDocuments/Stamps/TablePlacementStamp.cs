/*
 * An immutable value that ties a stamp's id to its title block form and a table flag.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Stamps;

public sealed record TablePlacementStamp(FamilyId StampId
    , StampTitleBlockForm TitleBlockForm
    , bool HasTable);
