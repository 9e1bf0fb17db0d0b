namespace Prisarix.Data
{
    /// <summary>
    /// САПР, для которой поле базы имеет смысл.
    /// </summary>
    public enum CadPlatform
    {
        /// <summary>AutoCAD</summary>
        AutoCad,
        /// <summary>САПР комплекса</summary>
        CAE,
        /// <summary>ETM CAD</summary>
        EtmCad
    }
}
