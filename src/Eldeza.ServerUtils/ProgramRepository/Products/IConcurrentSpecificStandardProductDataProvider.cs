/*
 * Extends the product provider with a family facade type and AddIfContainsFamily, which takes a
 * read-only product and returns a boolean.
 */
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

interface IConcurrentSpecificStandardProductDataProvider
    : IConcurrentProgramProductProvider
{
    Type FamilyFacadeType { get; }

    bool AddIfContainsFamily(IReadOnlyProduct product);
}
