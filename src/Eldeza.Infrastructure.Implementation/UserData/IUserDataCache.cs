using System.Collections.Generic;

namespace Eldeza.Infrastructure.Implementation.UserData;

/// <summary>
/// Объект для временного сохранения информации пользователя.
/// </summary>
public interface IUserDataCache
{
    /// <summary>
    /// Вычитывает параметр по его наименованию.
    /// </summary>
    /// <param name="parameterName">Наименование пользовательского параметра.</param>
    T GetValue<T>(string parameterName);

    /// <summary>
    /// Задает значение пользовательского параметра.
    /// </summary>
    /// <param name="parameterName">Наименование пользовательского параметра.</param>
    /// <param name="value">Значение пользовательского параметра.</param>
    /// <param name="equalityComparer">Правило проверки двух объектов на равенство.</param>
    void SetValue<T>(string parameterName, T value, IEqualityComparer<T> equalityComparer = default);
}
