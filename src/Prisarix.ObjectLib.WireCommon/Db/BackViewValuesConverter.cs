namespace Prisarix.ObjectLib.WireCommon.Db
{
    /// <summary>
    /// Имена видов обратной стороны из файла поля BackBlockFileName.
    /// </summary>
    public sealed class BackViewValuesConverter() : DwgViewValuesConverter("BackBlockFileName");
}
