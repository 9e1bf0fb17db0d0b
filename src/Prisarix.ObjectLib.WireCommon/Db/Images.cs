namespace Prisarix.ObjectLib.WireCommon.Db
{
    /// <summary>
    /// Изображения записей кабельных систем в дереве (ключи значков).
    /// </summary>
    public enum Images
    {
        /// <summary>Вход</summary>
        Input,
        /// <summary>Выход</summary>
        Output,
        /// <summary>Переключение</summary>
        Switch,
        /// <summary>Усилитель</summary>
        VacuumTube
    }
}
