namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

/// <summary>
/// Отдает в инспектор только те типы канала, у которых есть направление.
/// </summary>
public sealed class IoChannelTypeConverter(Type type) : EnumTypeConverter(type)
{
    /// <summary>
    /// Only values that unbox as IoChannelType and report a direction are kept, so the inspector
    /// drop-down never offers a channel type without one.
    /// </summary>
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
    {
        return new StandardValuesCollection(
            base
                .GetStandardValues(context)
                .OfType<IoChannelType>()
                .Where(channel => channel.HasDirection())
                .ToArray());
    }
}
