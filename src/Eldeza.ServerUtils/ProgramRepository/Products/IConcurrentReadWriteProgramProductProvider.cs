/*
 * Extends the read-only product provider with TryAdd, which takes a read-only product and returns
 * a boolean.
 */
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

interface IConcurrentReadWriteProgramProductProvider
    : IConcurrentProgramProductProvider
{
    bool TryAdd(IReadOnlyProduct product);
}
