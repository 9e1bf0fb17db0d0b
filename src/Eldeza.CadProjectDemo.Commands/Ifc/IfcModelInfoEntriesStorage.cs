/*
 * Keeps the list of model info entries in one JSON file, with one instance per request in the
 * project lifetime scope. Loading returns an empty list when the file is missing or empty. Saving
 * writes a sibling temporary file and then moves it over the real one, so a failure during
 * serialization leaves the existing file untouched. JSON, I/O and access errors from the public
 * operations surface as IfcModelInfoEntriesFileException with a reason.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Json;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcModelInfoEntriesStorage : IIfcModelInfoEntriesStorage
{
    private const string TemporaryFileSuffix = ".tmp";

    private readonly IJsonSerializer _jsonSerializer;
    private readonly string _filePath;
    private readonly string _temporaryFilePath;

    public IfcModelInfoEntriesStorage(string filePath, IConcurrentJsonSerializerProvider jsonSerializerProvider)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(filePath, nameof(filePath));
        Guard.ThrowIf.Argument.IsNull(jsonSerializerProvider, nameof(jsonSerializerProvider));

        _jsonSerializer = jsonSerializerProvider.CreateJsonSerializer();
        _filePath = filePath;
        // For example, models.json gets models.json.tmp, kept in the same directory as the target.
        _temporaryFilePath = _filePath + TemporaryFileSuffix;
    }

    public ReadOnlyList<IfcModelInfoEntry> LoadEntriesFromFile()
    {
        List<IfcModelInfoEntry>? entries = null;

        ExecuteActionWithFileExceptionsWrapping(() =>
        {
            // The directory is created even on load. A missing file still yields an empty list.
            EnsureDirectoryExists(_filePath);
            entries = DeserializeEntries();
        });

        // A null result from the deserializer throws here rather than being returned.
        Guard.ThrowIf.Variable.IsNull(entries, nameof(entries));
        return entries;
    }

    public void SaveEntriesToFile(IEnumerable<IfcModelInfoEntry> entries)
    {
        Guard.ThrowIf.Argument.IsNull(entries, nameof(entries));

        ExecuteActionWithFileExceptionsWrapping(() =>
        {
            EnsureDirectoryExists(_temporaryFilePath);
            SerializeEntries(entries, _temporaryFilePath);
            ReplaceFile(_temporaryFilePath, _filePath);
        });
    }

    /// <summary>
    /// Only three exception types are translated: JsonException maps to FileCorrupted, and the two
    /// I/O kinds map to FileNotAccessible. Anything else propagates unchanged.
    /// </summary>
    private static void ExecuteActionWithFileExceptionsWrapping(Action action)
    {
        try
        {
            action.Invoke();
        }
        catch (JsonException e)
        {
            throw new IfcModelInfoEntriesFileException(IfcModelInfoEntriesFileExceptionReason.FileCorrupted, e);
        }
        catch (IOException e)
        {
            throw new IfcModelInfoEntriesFileException(IfcModelInfoEntriesFileExceptionReason.FileNotAccessible, e);
        }
        catch (UnauthorizedAccessException e)
        {
            throw new IfcModelInfoEntriesFileException(IfcModelInfoEntriesFileExceptionReason.FileNotAccessible, e);
        }
    }

    public void DeleteFile()
    {
        ExecuteActionWithFileExceptionsWrapping(() => File.Delete(_filePath));
    }

    private static void ReplaceFile(string fileToUse, string fileToReplace)
    {
        // overwrite: true lets the move replace an existing target file.
        File.Move(fileToUse, fileToReplace, overwrite: true);
    }

    private static void EnsureDirectoryExists(string filePath)
    {
        // A path with no directory part, such as a root, gives null, and the guard throws.
        string? directory = Path.GetDirectoryName(filePath);
        Guard.ThrowIf.Variable.IsNull(directory, nameof(directory));

        Directory.CreateDirectory(directory);
    }

    /// <summary>
    /// FileMode.Create truncates any leftover temporary file, and FileShare.None holds the file
    /// exclusively while writing.
    /// </summary>
    private void SerializeEntries(IEnumerable<IfcModelInfoEntry> entries, string filePath)
    {
        using FileStream fileStream = new(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
        using StreamWriter writer = new(fileStream);

        _jsonSerializer.Serialize(writer, entries);
    }

    private List<IfcModelInfoEntry> DeserializeEntries()
    {
        if (!File.Exists(_filePath))
            return new List<IfcModelInfoEntry>();

        using FileStream fileStream = new(_filePath, FileMode.Open, FileAccess.Read, FileShare.None);
        using StreamReader reader = new(fileStream);
        
        // A zero-byte file is treated as having no entries instead of being handed to the
        // deserializer.
        if (reader.EndOfStream)
            return new List<IfcModelInfoEntry>();

        return _jsonSerializer.Deserialize<List<IfcModelInfoEntry>>(reader);
    }
}
