/*
 * Gathers a type object's name, class and property sets under its global id and builds the
 * BuiltObjectType whose Properties instance builders diff against; an unset name or class becomes
 * empty.
 */
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers
{
    internal sealed class ObjectTypeDataTransferObjectBuilder : ObjectWithPropertiesBuilder
    {
        private readonly StringIfcGuid _ifcGlobalId;

        public ObjectTypeDataTransferObjectBuilder(StringIfcGuid ifcGlobalId)
        {
            _ifcGlobalId = ifcGlobalId;
        }

        public string? TypeName { get; set; }

        public IfcObjectClass? IfcObjectClass { get; init; }

        public BuiltObjectType Build()
        {
            return new BuiltObjectType(
                IfcObjectClass ?? new IfcObjectClass(string.Empty),
                TypeName ?? string.Empty,
                GeneratePropertySets(),
                _ifcGlobalId);
        }
    }
}
