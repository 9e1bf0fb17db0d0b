using System.Reflection;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Методы-расширения для <see cref="IPredefinedFamilyFacade"/>.
/// </summary>
public static class FamilyFacadeExtensions
{
    /// <summary>
    /// Возвращает тип фасада.
    /// </summary>
    public static Type GetCustomFamilyFacadeType(this ICustomFamilyFacade facade)
    {
        Guard.ThrowIf.Argument.IsNull(facade);
        // The cache is keyed by concrete type, so the interface scan runs once per type. Single
        // throws unless exactly one implemented interface carries the attribute, and a failed
        // lookup is not cached.
        return CollectedTypes.GetOrAdd(facade.GetType(), type => type.GetInterfaces().Single(i => i.GetCustomAttribute<CustomFamilyFacadeAttribute>() is not null));
    }

    /// <summary>
    /// Возвращает тип фасада.
    /// </summary>
    public static Type GetPredefinedFamilyFacadeType(this IPredefinedFamilyFacade facade)
    {
        Guard.ThrowIf.Argument.IsNull(facade);
        // Same rule: exactly one interface of the concrete type may carry
        // PredefinedFamilyAttribute, otherwise every call throws.
        return CollectedTypes.GetOrAdd(facade.GetType(), type => type.GetInterfaces().Single(i => i.GetCustomAttribute<PredefinedFamilyAttribute>() is not null));
    }

    /// <summary>
    /// Возвращает наличие фасада <typeparamref name="TFacade"/> в данном состоянии изделия.
    /// </summary>
    public static Presence<TFacade> AsPresence<TFacade>(this TFacade facade) where TFacade : IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(facade);
        // Records the static type TFacade rather than facade.GetType(), so the presence names the
        // interface the caller holds.
        return new Presence<TFacade>(facade.FamilyId, typeof(TFacade));
    }

    /// <summary>
    /// Преобразовывает список фасадов в список определённого типа.
    /// </summary>
    public static IReadOnlyList<TTo> Cast<TTo>(this IReadOnlyList<IFamilyFacadeBase> list) where TTo : IFamilyFacadeBase
    {
        Guard.ThrowIf.Argument.IsNull(list);
        List<TTo> val = new(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            // Throws InvalidCastException at the first element that is not a TTo; no partial list
            // is returned.
            val.Add((TTo)list[i]);
        }

        return val;
    }

    /// <summary>
    /// Возвращает первый элемент, либо значение по умолчанию(null).
    /// </summary>
    public static TFacade? FirstOrDefault<TFacade>(this IReadOnlyList<IFamilyFacadeBase> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);
        // An empty list yields default, which is null for reference-type facades.
        if (list.Count == 0)
        {
            return default;
        }

        // Only the first element is cast, and a mismatching type throws instead of returning
        // default.
        return (TFacade)list[0];
    }

    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Type> CollectedTypes = new();
}
