/*
 * Helpers over the maps from exchange objects to the repository objects published for them. Get is
 * an extension that throws KeyNotFoundException naming the exchange type when an object has no
 * entry. Combine merges two maps into a new constant map, adding the entries of the first map
 * before those of the second.
 */
using System.ComponentModel;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
    [Localizable(false)]
    internal static class PublishedObjects
    {
        public static TRepository Get<TExchange, TRepository>(
            this ReadOnlyDictionary<TExchange, TRepository> published,
            TExchange exchangeObject)
        {
            ThrowIf.Argument.IsStructNotInitialized(published.IsValid, nameof(published));
            ThrowIf.Argument.IsNull(exchangeObject, nameof(exchangeObject));

            if (!published.TryGetValue(exchangeObject, out var repositoryObject))
            {
                // The message names only the exchange type, for example IReadOnlyExchangeProduct,
                // not the object that was missing.
                throw new KeyNotFoundException(typeof(TExchange).Name +
                    " was not published: it is not listed in the model or its publishing step has not run yet.");
            }

            return repositoryObject;
        }

        public static ConstantDictionary<TExchange, TRepository> Combine<TExchange, TRepository>(
            ReadOnlyDictionary<TExchange, TRepository> first,
            ReadOnlyDictionary<TExchange, TRepository> second)
            where TExchange : class
        {
            ThrowIf.Argument.IsStructNotInitialized(first.IsValid, nameof(first));
            ThrowIf.Argument.IsStructNotInitialized(second.IsValid, nameof(second));

            // The builder is sized for both maps together and is created without a comparer
            // argument, unlike the reference-keyed map built by ProductsPublisher.
            var builder = ConstantDictionary.CreateBuilder<TExchange, TRepository>(first.Count + second.Count);
            foreach (var (exchangeObject, repositoryObject) in first)
            {
                builder.Add(exchangeObject, repositoryObject);
            }

            foreach (var (exchangeObject, repositoryObject) in second)
            {
                builder.Add(exchangeObject, repositoryObject);
            }

            return builder.MoveToConstant();
        }
    }
}
