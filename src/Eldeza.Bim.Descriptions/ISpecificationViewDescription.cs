/*
 * View shape of a specification view: its view path and its list of filtering families.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface ISpecificationViewDescription : IViewDescription
{
    IViewPath ViewPath { get; }

    IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }
}
