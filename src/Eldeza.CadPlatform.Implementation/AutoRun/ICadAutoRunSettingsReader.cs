using Eldeza.CadPlatform.AutoRun;

namespace Eldeza.CadPlatform.Implementation.AutoRun;

/// <summary>
/// Reads the autorun settings used by the add-in host.
/// </summary>
internal interface ICadAutoRunSettingsReader
{
    /// <summary> Считывает настройки авто-запуска</summary>
    /// <returns> Настройки авто-запуска </returns>
    CadAutoRunSettings Read();
}
