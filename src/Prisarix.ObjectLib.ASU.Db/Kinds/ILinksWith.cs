namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// Признак вида устройства, которое может соединяться с устройством вида <typeparamref name="TOther"/>.
/// </summary>
/// <typeparam name="TOther">Вид другого устройства</typeparam>
public interface ILinksWith<TOther>;
