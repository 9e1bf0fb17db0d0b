using System.Collections.Generic;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

public interface IConcurrentResettableCadViewportsInformationCollector :
    IConcurrentViewportsInformationCollector<nuint>,
    IConcurrentReadOnlyViewportsInformationCollector<nuint>
{
    /// <summary>
    /// Имеет смысл для Cad-обёрток. В них могут удаляться дождавиды, поэтому необходимо поддерживать актуальность информации.
    /// Дождавид считается актульным, если он содержится в наборе актуальных дождавидов для текущего документа.
    /// </summary>
    /// <param name="actualViewIds">Актуальный набор id дождавидов документа</param>
    void ResetTrackedViews(IReadOnlySet<nuint> actualViewIds);
}
