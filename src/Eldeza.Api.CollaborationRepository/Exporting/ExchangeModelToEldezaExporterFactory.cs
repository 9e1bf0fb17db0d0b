using Eldeza.Api.Model.Serialization;

namespace Eldeza.Api.CollaborationRepository.Exporting
{
    /// <summary>
    /// Builds exporters for sending exchange models to an Eldeza repository; callers outside the
    /// assembly only reach the parameterless overload.
    /// </summary>
    public static class ExchangeModelToEldezaExporterFactory
    {
        /// <summary>
        /// Creates default implementation of <see cref="IExchangeModelToEldezaExporter"/>.
        /// </summary>
        public static IExchangeModelToEldezaExporter Create()
        {
            // Uses the shared default converters provider so public callers need not supply one.
            return Create(DtoConvertersProviderAccessor.Default);
        }

        /// <summary>
        /// Creates default implementation of <see cref="IExchangeModelToEldezaExporter"/>.
        /// </summary>
        internal static IExchangeModelToEldezaExporter Create(IDtoConvertersProvider convertersProvider)
        {
            Guard.ThrowIf.Argument.IsNull(convertersProvider, nameof(convertersProvider));

            // The deserializer is bound to the given converters provider, so streams and files are
            // read with those converters.
            return new ExchangeModelToEldezaToEldezaExporter(ExchangeModelSerializerFactory.CreateDeserializer(convertersProvider));
        }
    }
}
