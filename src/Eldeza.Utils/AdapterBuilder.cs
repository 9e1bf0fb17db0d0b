/*
 * Builds adapter instances by reflection. For each closed form of an open generic interface that
 * an object's runtime type implements, it closes an open generic adapter type over the same type
 * arguments and constructs it with shared constructor arguments. A separate extension method runs
 * a precondition on the IsSealed flag of every key type in an adapter lookup.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;

using static Guard.ThrowIf;
using static Prisarix.Extensions.EnumerableExtensions;

namespace Eldeza.Utils
{
    public static class AdapterBuilder
    {
        /// <summary>
        /// This is an iterator, so the null checks and the reflection run only when enumeration
        /// starts, not at the call; each adapter is built as it is yielded.
        /// </summary>
        public static IEnumerable<TAdapter> BuildAdaptersWithSameGenericArgumentsAsObjectGenericInterface<T, TAdapter>(
            [NotNull] this T @object, [NotNull] Type objectGenericInterfaceType, [NotNull] Type adapterGenericType, [NotNull] params object[] adapterArgs)
        {
            Argument.IsNull(adapterArgs, nameof(adapterArgs));
            Argument.IsNull(adapterGenericType, nameof(adapterGenericType));
            Argument.IsNull(objectGenericInterfaceType, nameof(objectGenericInterfaceType));
            Argument.IsNull(@object, nameof(@object));

            var implementedGenericInterfaces = GetImplementedGenericInterfaces(@object, objectGenericInterfaceType);
            foreach (var implementedGenericInterface in implementedGenericInterfaces)
                yield return BuildAdapter<TAdapter>(implementedGenericInterface, adapterGenericType, adapterArgs);
        }

        public static void ThrowIfNotSealedTypesHandled<TAdapter>([NotNull] this IReadOnlyDictionary<Type, TAdapter> adapterByHandledType)
        {
            Argument.IsNull(adapterByHandledType, nameof(adapterByHandledType));

            adapterByHandledType.Keys.ForEach((handledType) => {
                Precondition.Failed(handledType.IsSealed, $"Adapters must handle sealed types");
            });
        }

        private static IEnumerable<Type> GetImplementedGenericInterfaces<T>([NotNull] T @object, [NotNull] Type objectGenericInterfaceType)
        {
            var objectInterfaceTypes = @object.GetType().GetInterfaces();
            // Matching is done on the generic type definition, so objectGenericInterfaceType must
            // be open (such as IFoo<>). A type implementing IFoo<int> and IFoo<string> yields two
            // interfaces.
            return objectInterfaceTypes.Where((x) => x.IsGenericType && x.GetGenericTypeDefinition() == objectGenericInterfaceType);
        }

        private static TAdapter BuildAdapter<TAdapter>([NotNull] Type objectInterfaceType, [NotNull] Type adapterGenericType, [NotNull] params object[] adapterArgs)
        {
            Variable.IsNull(objectInterfaceType, nameof(objectInterfaceType));

            var adapterTypeArgByContainedType = objectInterfaceType.GetGenericArguments();
            // The adapter type is closed over the interface's arguments, so IFoo<int> with
            // Adapter<> gives Adapter<int>; the arities must agree. The adapterArgs select the
            // constructor.
            var adapter = (TAdapter)Activator.CreateInstance(adapterGenericType.MakeGenericType(adapterTypeArgByContainedType), adapterArgs);
            Variable.IsNull(adapter, nameof(adapter));
            return adapter;
        }
    }
}
