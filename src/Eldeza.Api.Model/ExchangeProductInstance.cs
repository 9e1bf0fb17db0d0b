/*
 * Represents one placement of a product: the instance points at the product it shows and carries
 * its own level, system, and key and ordinary property containers. One object serves as both its
 * mutable and its read-only interface views. The read-only Product and System go through
 * AsReadOnly on the objects the instance holds.
 */
using System.ComponentModel;
using Eldeza.Api.Model.Identifiers;
using Eldeza.Api.Model.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model
{
    /// <summary>
    /// Экземпляр участника выгрузки
    /// </summary>
    internal sealed class ExchangeProductInstance : IExchangeProductInstance
    {
        /// <summary>
        /// The product this instance shows, not the product whose list holds the instance.
        /// </summary>
        private readonly INewExchangeProduct _product;

        public ExchangeProductInstance(INewExchangeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            _product = product;
            // Key properties and ordinary properties are two separate containers, so a value set
            // in one is not visible in the other; ExchangeModel reads both when gathering
            // families.
            KeyProperties = ExchangePropertyValuesContainer.ForInstance();
            Properties = ExchangePropertyValuesContainer.ForInstance();
        }

        #region Implementation of IExchangeProductInstance
        
        /// <inheritdoc />
        INewExchangeProduct IExchangeProductInstance.Product => _product;
        
        /// <inheritdoc />
        IReadOnlyNewExchangeProduct IReadOnlyExchangeProductInstance.Product => _product.AsReadOnly();

        /// <inheritdoc />
        public EldezaInstanceRef Level { get; set; }

        /// <summary>
        /// Backs both System views; the read-only view yields null while no system is set.
        /// </summary>
        internal IExchangeSystem System { get; set; }
        
        /// <inheritdoc />
        IExchangeSystem IExchangeProductInstance.System { get => System; set => System = value; }

        /// <inheritdoc />
        IReadOnlyExchangeSystem IReadOnlyExchangeProductInstance.System => System?.AsReadOnly();

        /// <inheritdoc />
        public ExchangePropertyValuesContainer KeyProperties { get; }

        /// <inheritdoc />
        IExchangePropertyValues IExchangePropertyContainer.KeyProperties => KeyProperties;
        
        /// <inheritdoc />
        public ExchangePropertyValuesContainer Properties { get; }

        /// <inheritdoc />
        IExchangePropertyValues IExchangePropertyContainer.Properties => Properties;

        /// <inheritdoc />
        IReadOnlyExchangePropertyValues IReadOnlyExchangePropertyContainer.KeyProperties => KeyProperties;

        /// <inheritdoc />
        IReadOnlyExchangePropertyValues IReadOnlyExchangePropertyContainer.Properties => Properties;

        #endregion

        #region Implementation of IExchangePropertyContainer

        /// <inheritdoc />
        IReadOnlyExchangePropertyContainer IExchangePropertyContainer.AsReadOnly() => this;

        #endregion

        #region Implementation of IExchangeProductInstance

        /// <inheritdoc />
        IReadOnlyExchangeProductInstance IExchangeProductInstance.AsReadOnly() => this;

        #endregion

        /// <inheritdoc />
        [Localizable(false)]
        public override string ToString()
        {
            // Prints N/A for a missing system, then the instance's own properties and the shown
            // product's properties, so the two levels can be compared.
            return $"ExchangeProductInstance: System: {System?.SystemName ?? "N/A"}, " +
                   $"KeyProperties: [{KeyProperties}], " +
                   $"Properties: [{Properties}], " +
                   $"Product: [KeyProperties: [{_product.KeyProperties}], Properties: [{_product.Properties}]]";
        }
    }
}
