using System.Linq;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

internal sealed partial class ViewClipReferenceGripPointProvider
{
    /// <summary>
    /// The grip's drag applied to the clip as <see cref="ClipGripEdit"/> resolves it: the contour, height and content
    /// placement it gives are written to the family.
    /// </summary>
    protected override void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess, PredefinedFamily<IViewClipReference> family,
        int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        var clip = family.Facade();
        var edit = ClipGripEdit.Apply(clip.BaseContour.ToConstantList(), clip.Height, clip.ContentTransformation, gripNumber, shift);
        family.EditableFacade()
            .SetProperty(f => f.BaseContour, edit.Contour.ToList())
            .SetProperty(f => f.Height, edit.Height)
            .SetProperty(f => f.ContentTransformation, edit.ContentTransformation);
    }
}
