using System;

namespace Prisarix.Data.Forms.CustomControlServices
{
    /// <summary>
    /// Помечает класс фильтра вывода записей в дереве базы.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ShowControlFilterAttribute : Attribute;
}
