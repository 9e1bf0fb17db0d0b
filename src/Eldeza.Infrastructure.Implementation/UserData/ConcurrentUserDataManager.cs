using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.Infrastructure.Implementation.UserData;

/// <summary>
/// Объект, реализующий услуги потокобезопасного управления пользовательскими настройками.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentUserDataManager : Eldeza.Infrastructure.Model.UserData.IConcurrentUserDataManager
{
    private readonly IUserDataCache _userDataCache;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentUserDataManager"/>.
    /// </summary>
    public ConcurrentUserDataManager(IUserDataCache userDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(userDataCache);
        _userDataCache = userDataCache;
    }

    /// <summary>
    /// Возвращает значение пользовательского параметра <paramref name="parameterName"/>.
    /// </summary>
    /// <typeparam name="T">Тип значения пользовательского параметра.</typeparam>
    /// <param name="parameterName">Имя пользовательского параметра.</param>
    /// <returns>Значение пользовательского параметра.</returns>
    public T Get<T>(string parameterName)
    {
        Guard.ThrowIf.Argument.IsNull(parameterName);
        // A missing key or a value that cannot be read as T returns default(T) instead of
        // throwing.
        return _userDataCache.GetValue<T>(parameterName);
    }

    /// <summary>
    /// Устанавливает значение <paramref name="value"/> для пользовательского параметра <paramref name="parameterName"/>.
    /// </summary>
    /// <typeparam name="T">Тип значения пользовательского параметра.</typeparam>
    /// <param name="parameterName">Имя пользовательского параметра.</param>
    /// <param name="value">Значение пользовательского параметра.</param>
    /// <param name="equalityComparer">
    /// The Equality comparer to use to determine whether or not values are equal.
    /// If null, the Equals method of the stored value is used.
    /// </param>
    public void Set<T>(string parameterName, T value, IEqualityComparer<T>? equalityComparer = null)
    {
        Guard.ThrowIf.Argument.IsNull(parameterName);
        // Null values are rejected, so a parameter can never be cleared by setting it to null.
        Guard.ThrowIf.Argument.IsNull(value);

        _userDataCache.SetValue(parameterName, value, equalityComparer);
    }
}
