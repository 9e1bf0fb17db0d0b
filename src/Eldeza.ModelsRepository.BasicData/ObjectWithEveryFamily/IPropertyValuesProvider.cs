/*
 * Maps data field ids to boxed values; when TryGetValue returns false, the out value may be null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    public interface IPropertyValuesProvider
    {
        bool TryGetValue(DataValueFieldId dataValueFieldId, [MaybeNullWhen(false)] out object value);
        IEnumerable<KeyValuePair<DataValueFieldId, object>> Values { get; }
    }
}
