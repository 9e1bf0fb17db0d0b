namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Способ установки оповещателя.
    /// </summary>
    public enum OpsNotifierMountType
    {
        /// <summary>На потолок</summary>
        CEILING,
        /// <summary>На стену</summary>
        WALL
    }
}
