using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Objects
{
    /// <summary>
    /// Dane dekoratora nie są kopiowane w pamięci.
    /// Są czytane bezpośrednio z atrybutu przez klienta usługi <see cref="ObjectReflection"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    [ReflectionCollectedContract("EldezaApi")]
    public sealed class DataTypeAttribute : Attribute, IDataTypeAttribute
    {
        /// <summary>
        /// Only null is rejected. The id is stored unchanged as DataName.
        /// </summary>
        public DataTypeAttribute(string dataTypeId)
        {
            Guard.ThrowIf.Argument.IsNull(dataTypeId, nameof(dataTypeId));
            DataName = dataTypeId;
        }


        public string DataName { get; }
    }
}
