/*
 * Turns a counter id into a CounterMaskSubstring, using the supplied counter names to find its
 * display text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TableView.Visualization.Substrings.Creators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class CounterMaskSubstringCreator :
        IMaskSubstringCreator<InstanceId, CounterMaskSubstring>
    {
        public CounterMaskSubstring Create(InstanceId counterIdentifier, CountersNames counterNames)
        {
            if (counterNames.TryGetValue(counterIdentifier, out var text))
            {
                // A found name is shown in square brackets, so a counter named Floor becomes
                // "[Floor]"; an id missing from the names falls through to the not-found
                // substring.
                return CounterMaskSubstring.Create($"[{text}]", counterIdentifier);
            }

            return CounterMaskSubstring.CreateWithError(counterIdentifier);
        }

        public CounterMaskSubstring CreateWithError(InstanceId counterIdentifier)
        {
            return CounterMaskSubstring.CreateWithError(counterIdentifier);
        }
    }
}
