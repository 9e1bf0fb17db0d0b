using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
///     Описание вида, описывающего путь
/// </summary>
[ViewDescription]
public interface IViewWithClipReferencesAndPathDescription : IViewDescription
{
    IReadOnlyList<IViewClipReference> ViewClipReferences { get; }

    IViewPath Path { get; }
}
