using System;
using Eldeza.Api.Repository;

namespace Eldeza.Api.Model.Serialization
{
    /// <summary>
    /// Accessor of <see cref="IDtoConvertersProvider" />.
    /// </summary>
    public static class DtoConvertersProviderAccessor
    {
        /// <summary>
        /// Default <see cref="IDtoConvertersProvider" />.
        /// </summary>
        public static IDtoConvertersProvider Default => DefaultProvider.Value;

        /// <summary>
        /// Built on the first read of Default and then reused. In its default mode, Lazy&lt;T&gt;
        /// builds it only once, even when the first reads are concurrent.
        /// </summary>
        static readonly Lazy<IDtoConvertersProvider> DefaultProvider = new Lazy<IDtoConvertersProvider>(() => new DtoConvertersProvider(TypeDefinitionSchemaAccessor.Default));
    }
}
