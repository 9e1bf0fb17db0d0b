/*
 * Describes a view by its identifier and its CLR type.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public interface IViewDescription
{
    Type ViewType { get; }
    ViewId Id { get; }
}
