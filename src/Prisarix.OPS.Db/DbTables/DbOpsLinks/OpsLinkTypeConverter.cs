namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

/// <summary>
/// Отдает в инспектор только те типы связи, что оборудование
/// может предложить на текущем приложении.
/// </summary>
public sealed class OpsLinkTypeConverter(Type type) : EnumTypeConverter(type)
{
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
    {
        // The application type is read on every call, so the offered link types follow the
        // application that is current when the list opens.
        ApplicationTypeEnum application = ApplicationInformation.ApplicationType;
        return new StandardValuesCollection(
            base
                .GetStandardValues(context)
                .OfType<OpsLinkTypeEnum>()
                .Where(kind => kind.IsOffered(application))
                .ToArray());
    }
}
