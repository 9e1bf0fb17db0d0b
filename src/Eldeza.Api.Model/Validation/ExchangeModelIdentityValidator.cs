using Eldeza.Api.Model.Output;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Validation;

/// <summary>
/// Checks that the model's products can be told apart: every instance names products of this model
/// (a product of another model has no id when the model is written), and no two new products have
/// the same key property values (a product is matched in the repository by them).
/// </summary>
internal static class ExchangeModelIdentityValidator
{
    public static void Validate(IReadOnlyExchangeModel model, OperationDiagnosticLog diagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(diagnosticLog);
        Guard.ThrowIf.Argument.IsNull(model);

        var products = new HashSet<IReadOnlyExchangeProduct>(model.Products, ReferenceEqualityComparer.Instance);
        for (var index = 0; index < model.Products.Count; index++)
        {
            foreach (var instance in model.Products[index].ProductInstances)
            {
                if (!products.Contains(instance.Product))
                {
                    diagnosticLog.Report(string.Format(Resources.Diagnostics.InstanceOfProductOutsideModel, index), OutputLevel.Error);
                }

                if (instance.System is not null && !products.Contains(instance.System))
                {
                    diagnosticLog.Report(string.Format(Resources.Diagnostics.InstanceOfSystemOutsideModel, index), OutputLevel.Error);
                }
            }
        }

        var firstByKey = new Dictionary<KeyValues, int>();
        for (var index = 0; index < model.Products.Count; index++)
        {
            if (model.Products[index] is not IReadOnlyNewExchangeProduct product || !product.HasOwnKeyProperties())
            {
                continue;
            }

            var key = new KeyValues(product.KeyProperties.Values);
            if (!firstByKey.TryAdd(key, index))
            {
                diagnosticLog.Report(string.Format(Resources.Diagnostics.ProductsWithSameKeyProperties, firstByKey[key], index), OutputLevel.Error);
            }
        }
    }

    /// <summary>
    /// A product's key property values, equal when the same properties hold equal values.
    /// </summary>
    private sealed class KeyValues : IEquatable<KeyValues>
    {
        private readonly IReadOnlyDictionary<IExchangePropertyDescription, IExchangePropertyValue> _values;

        public KeyValues(IReadOnlyDictionary<IExchangePropertyDescription, IExchangePropertyValue> values)
        {
            _values = values;
        }

        public bool Equals(KeyValues? other)
        {
            return other is not null
                   && _values.Count == other._values.Count
                   && _values.All(pair => other._values.TryGetValue(pair.Key, out var value) && Equals(pair.Value.Value, value.Value));
        }

        public override bool Equals(object? obj) => obj is KeyValues other && Equals(other);

        public override int GetHashCode()
        {
            // Order-independent, like the comparison.
            var hash = 0;
            foreach (var pair in _values)
            {
                hash ^= HashCode.Combine(pair.Key, pair.Value.Value);
            }

            return hash;
        }
    }
}
