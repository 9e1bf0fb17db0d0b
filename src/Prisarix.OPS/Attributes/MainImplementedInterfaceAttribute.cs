using Prisarix.Reflection;
using System;

namespace Prisarix.OPS.Attributes
{
    /// <summary>
    /// Тип создания объекта
    /// </summary>
    [Flags]
    public enum DeviceCreateType
    {
        /// <summary>
        /// Values are distinct powers of two so that, under Flags, they can be combined, e.g.
        /// Complex | Type = 10.
        /// </summary>
        Do = 1,
        /// <summary>
        /// Объект сложного типа (комплексный объект)
        /// </summary>
        Complex = 2,
        /// <summary>
        /// Объект или тип объекта
        /// </summary>
        Object = 4,
        /// <summary>
        /// Тип объекта
        /// </summary>
        Type = 8
    }

    public sealed class MainImplementedInterfaceAttribute : ItemAttribute
    {
        /// <summary>
        /// The type must be an interface; any other type throws a plain Exception, so the attribute
        /// never holds a class.
        /// </summary>
        public MainImplementedInterfaceAttribute(Type type, DeviceCreateType createType)
        {
            // This is assigned before the check, but nothing keeps it if the constructor throws.
            DeviceCreateType = createType;
            if (type.IsInterface)
            {
                Interface = type;
                return;
            }
            throw new Exception("Wrong type");
        }

        public Type Interface { get; }

        public DeviceCreateType DeviceCreateType { get; }
    }
}
