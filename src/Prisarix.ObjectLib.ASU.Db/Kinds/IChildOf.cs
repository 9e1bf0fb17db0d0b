namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// Признак вида устройства, которое может входить в устройство вида <typeparamref name="TParent"/>.
/// </summary>
/// <typeparam name="TParent">Вид родительского устройства</typeparam>
public interface IChildOf<TParent>;
