namespace Prisarix.Studio
{
    /// <summary>
    /// Сведения о запущенном приложении комплекса.
    /// </summary>
    public static class ApplicationInformation
    {
        /// <summary>
        /// Тип запущенного приложения; задаётся приложением при запуске
        /// </summary>
        public static ApplicationTypeEnum ApplicationType { get; set; } = ApplicationTypeEnum.Studio;
    }
}
