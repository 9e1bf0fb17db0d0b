/*
 * Empty identity token returned by the register calls; RegistrationContext keys registration data
 * by it.
 */
using Eldeza.Pipeline.Building;


namespace Eldeza.Pipeline.Implementation.Building
{
    internal sealed class Registration<TBlock, TInput, TOutput> : IRegistration<TBlock, TInput, TOutput> 
        where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
    {
    }
}
