using System.Collections.Concurrent;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

/// <summary>
/// Для каждого проинициализированного описателя изделия и состояния изделия, предоставляет информацию,
/// необходимую для его создания.
/// </summary>
public static class GeneratedDescriptionsMap<TDescriptionInfo>
{
    /// <summary>
    /// Для описателя изделия и состояния изделия предоставляет информацию.
    /// Инициализация данных в dict-е происходит при создании описателя(ссылка на тип которого находится в ключе) в InstanceDescriptionImpl.
    /// </summary>
    public static IReadOnlyDictionary<Type, TDescriptionInfo> Map => PrivateMap;

    /// <summary>
    /// Должен быть вызван SG-ом в статическом конструкторе, размещаемом в описателе.
    /// </summary>
    public static void AddDescription(Type interfaceType, TDescriptionInfo instanceDescriptionInfo)
    {
        // Each closed generic type has its own static map, so product, instance and view infos
        // never share keys.
        Guard.ThrowIf.Argument.IsNull(interfaceType);

        // A second registration for the same interface throws and leaves the first value in place.
        if (!PrivateMap.TryAdd(interfaceType, instanceDescriptionInfo))
        {
            throw new InvalidOperationException($"Duplicate definition for interface {interfaceType}");
        }
    }

    private static readonly ConcurrentDictionary<Type, TDescriptionInfo> PrivateMap = new();
}
