/*
 * View shape of a space DWG view: its path, its filtering families, its general and space DWG
 * parameters, and isometric DWG parameters that may be null.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface ISpaceDwgViewDescription : IViewDescription
{
    IViewPath ViewPath { get; }

    IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }

    IDwgViewParameters DwgViewParameters { get; }

    ISpaceDwgViewParameters SpaceDwgViewParameters { get; }

    IIsometricDwgViewParameters? IsometricDwgViewParameters { get; }
}
