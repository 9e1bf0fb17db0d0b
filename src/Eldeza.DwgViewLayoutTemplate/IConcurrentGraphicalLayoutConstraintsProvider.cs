/*
 * For each graphical layout kind, the implementer supplies two lists of family facades: those that
 * must be present and those that are forbidden.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.DwgViewLayoutTemplate;

public interface IConcurrentGraphicalLayoutConstraintsProvider
{
    ConstantList<FamilyFacadeId> GetObligatoryFacades(GraphicalLayoutKind graphicalLayoutKind);

    ConstantList<FamilyFacadeId> GetForbiddenFacades(GraphicalLayoutKind graphicalLayoutKind);
}
