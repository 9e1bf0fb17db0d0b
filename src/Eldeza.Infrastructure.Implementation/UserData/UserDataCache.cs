using System.Diagnostics.CodeAnalysis;
using Eldeza.Application;
using Eldeza.Infrastructure.Model.Json;
using Newtonsoft.Json.Linq;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Strings = Eldeza.Infrastructure.Implementation.Resources.Strings;

namespace Eldeza.Infrastructure.Implementation.UserData;

/// <summary>
/// Объект, кэширующий файл пользовательских настроек приложения.
/// </summary>
public sealed class UserDataCache : IUserDataCache
{
    /// <summary>
    /// Строка, обозначающая имя файла для хранения пользовательских настроек.
    /// </summary>
    private const string UserDataFileName = "UserData.json";

    /// <summary>
    /// Путь к файлу для хранения пользовательских настроек.
    /// </summary>
    private readonly string _filePath;

    /// <summary>
    /// Объект, обеспечивающий логирование.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Объект, обеспечивающий сериализацию и десериализацию данных в/из Json-формат.
    /// </summary>
    private readonly IJsonSerializer _jsonSerializer;

    /// <summary>
    /// Словарь, содержащий пользовательские данные.
    /// </summary>
    private Dictionary<string, object> _userData = new();

    /// <summary>
    /// Объект глобальной синхронизации.
    /// </summary>
    private readonly object _syncRoot = new();

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="UserDataCache"/>.
    /// </summary>
    /// <param name="applicationInformation">Объект, содержащий информацию о Eldeza.</param>
    /// <param name="logger">Объект, обеспечивающий логирование.</param>
    /// <param name="jsonSerializer">Объект, обеспечивающий сериализацию и десериализацию данных в/из Json-формат.</param>
    public UserDataCache(IApplicationInformation applicationInformation, ILogger logger,
        IJsonSerializer jsonSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(jsonSerializer);
        Guard.ThrowIf.Argument.IsNull(logger);
        Guard.ThrowIf.Argument.IsNull(applicationInformation);

        // Инициализируем переменные класса и загружаем пользовательские данные из файла.
        _filePath = Path.Combine(applicationInformation.LocalAppDataFolder,
            UserDataFileName
        );
        _logger = logger;
        _jsonSerializer = jsonSerializer;
        // Load runs in the constructor, so a missing or unreadable file leaves the cache empty
        // instead of failing construction.
        Load();
    }

    /// <summary>
    /// Загружает пользовательские данные из файла на диске в словарь.
    /// </summary>
    private void Load()
    {
        // A missing file is normal on first run and is logged only as information. The first
        // SetValue creates the file.
        if (!File.Exists(_filePath))
        {
            _logger.Log(LogEventLevel.Information,
                Strings.ФайлПользовательскихДанныхНеНайден
            );
            return;
        }

        try
        {
            using var streamReader = File.OpenText(_filePath);
            var userData =
                _jsonSerializer.Deserialize<Dictionary<string, object>>(streamReader);
            // A file containing JSON null deserializes to null. It is rejected here, so _userData
            // keeps its empty dictionary.
            Guard.ThrowIf.Variable.IsNull(userData);
            _userData = userData;
        }
        catch (Exception exception)
        {
            // Any read or parse error is logged and swallowed, so the application starts with
            // empty settings. The next save overwrites the file, which drops what was in it.
            _logger.Error("Error during user data loading {@exception}", exception);
        }
    }

    /// <inheritdoc cref="IUserDataCache.GetValue{T}"/>
    public T? GetValue<T>(string parameterName)
    {
        Guard.ThrowIf.Argument.IsNull(parameterName);

        lock (_syncRoot)
        {
            // Values read from the file are JSON tokens until they are first asked for as a type.
            // That conversion runs inside the lock, so the stored value is not changed meanwhile.
            if (TryGetValue(parameterName, out T? value)) return value;
        }

        return default;
    }

    /// <inheritdoc cref="IUserDataCache.SetValue{T}"/>
    public void SetValue<T>(string parameterName, T value, IEqualityComparer<T>? equalityComparer = null)
    {
        Guard.ThrowIf.Argument.IsNull(parameterName);
        Guard.ThrowIf.Argument.IsNull(value);

        lock (_syncRoot)
        {
            // Writing an equal value returns early, so the file is not rewritten.
            if (TryGetValue(parameterName, out T? existedValue))
            {
                if (equalityComparer != null)
                {
                    // Сравнение по указанному компаратору
                    if (equalityComparer.Equals(existedValue, value))
                        return;
                }
                else
                {
                    // Сравнение по методу Equals
                    if (existedValue.Equals(value))
                        return;
                }
            }

            // The value is replaced in memory before saving. If SaveData throws, the cache keeps
            // the new value even though the file does not have it.
            _userData[parameterName] = value;
            // The file is written while the lock is held, so two writers cannot interleave their
            // output.
            SaveData();
        }
    }

    /// <summary>
    /// Возвращает значение параметра по его наименованию из файла.
    /// </summary>
    /// <typeparam name="T">Тип значения параметра.</typeparam>
    /// <param name="parameterName">Наименование параметра.</param>
    /// <param name="value">Значение параметра.</param>
    /// <returns>
    /// True, если параметр найден, иначе false.
    /// </returns>
    private bool TryGetValue<T>(string parameterName, [MaybeNullWhen(false)] out T value)
    {
        value = default(T);

        if (!_userData.TryGetValue(parameterName, out var parameterValue))
            return false;

        // Values loaded from the file are JTokens. They are converted through their JSON text into
        // T on each read, and the stored token is not replaced.
        if (parameterValue is JToken jToken)
            parameterValue = _jsonSerializer.Deserialize<T>(jToken.ToString());

        // If the stored value is not a T, for example a list read as a string, this returns false
        // and the caller gets default.
        if (parameterValue is T tParameter)
        {
            value = tParameter;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Сохраняет пользовательские настройки в файл на диске.
    /// </summary>
    private void SaveData()
    {
        // CreateText truncates the file and writes the whole dictionary each time. No partial
        // update is made.
        using var streamWriter = File.CreateText(_filePath);
        _jsonSerializer.Serialize(streamWriter, _userData);
    }
}
