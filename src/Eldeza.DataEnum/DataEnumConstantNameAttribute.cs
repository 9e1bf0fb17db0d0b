using System;

namespace Eldeza.DataEnum
{
    /// <summary>
    /// Постоянный номер члена перечисления, под которым он хранится в данных
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class DataEnumConstantNameAttribute : Attribute
    {
        /// <summary>
        /// Задаёт номер
        /// </summary>
        /// <param name="id">постоянный номер</param>
        public DataEnumConstantNameAttribute(int id)
        {
            Id = id;
        }

        /// <summary>
        /// Постоянный номер
        /// </summary>
        public int Id { get; }
    }
}
