/*
 * Wraps an IFC project's component list, which the constructor checks through its IsValid flag
 * before exposing it as a get-only property.
 */
using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.IfcStructureBuilding.IfcObjectInfo
{
    internal sealed class IfcProjectInfo
    {
        public IfcProjectInfo(ConstantList<IfcComponentInfo> components)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(components.IsValid, nameof(components));
            Components = components;
        }


        public ConstantList<IfcComponentInfo> Components { get; }
    }
}
