/*
 * Holds the result of reading a types-provider declaration as either a usable declaration or the
 * reason it is unusable. The two factories are the only way to create one, and each accessor
 * throws when asked for the side that is absent.
 */
using System;
using System.ComponentModel;

namespace Eldeza.DeliveryGuards.Generation
{
    [Localizable(false)]
    internal sealed class RegisteredTypesProviderDeclarationReading
    {
        private readonly RegisteredTypesProviderDeclaration? _declaration;
        private readonly UnusableDeclarationReason? _unusabilityReason;

        /// <summary>
        /// Private, so instances come only from Usable and Unusable.
        /// </summary>
        private RegisteredTypesProviderDeclarationReading(
            RegisteredTypesProviderDeclaration? declaration,
            UnusableDeclarationReason? unusabilityReason)
        {
            _declaration = declaration;
            _unusabilityReason = unusabilityReason;
        }

        /// <summary>
        /// Check this before reading Declaration or UnusabilityReason, as the generator does, to
        /// avoid the InvalidOperationException.
        /// </summary>
        public bool IsUsable => _declaration is not null;

        public RegisteredTypesProviderDeclaration Declaration
            => _declaration ?? throw new InvalidOperationException("An unusable declaration has no value");

        public UnusableDeclarationReason UnusabilityReason
            => _unusabilityReason ?? throw new InvalidOperationException("A usable declaration has no unusability reason");

        public static RegisteredTypesProviderDeclarationReading Usable(RegisteredTypesProviderDeclaration declaration)
            => new(declaration, unusabilityReason: null);

        public static RegisteredTypesProviderDeclarationReading Unusable(UnusableDeclarationReason reason)
            => new(declaration: null, unusabilityReason: reason);
    }
}
