/*
 * Extends the scene graphics controller with a single parameterless reset operation.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

public interface
    IResettableSceneGraphicsController : ISceneGraphicsController
{
    void Reset();
}
