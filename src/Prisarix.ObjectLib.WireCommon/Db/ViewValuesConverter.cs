namespace Prisarix.ObjectLib.WireCommon.Db
{
    /// <summary>
    /// Имена видов лицевой стороны из файла поля BlockFileName.
    /// </summary>
    public sealed class ViewValuesConverter() : DwgViewValuesConverter("BlockFileName");
}
