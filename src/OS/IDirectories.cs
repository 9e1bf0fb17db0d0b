namespace OS
{
    /// <summary>
    /// Каталоги программы.
    /// </summary>
    public interface IDirectories
    {
        /// <summary>
        /// Каталог установки программы
        /// </summary>
        string ProgramInstallation { get; }
    }
}
