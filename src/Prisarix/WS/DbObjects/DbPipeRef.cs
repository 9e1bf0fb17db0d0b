/*
 * Specification reference to a pipe catalogue entry. It exposes the referenced DbPipe and a
 * strength safety factor that is shared by all instances.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbPipe))]
[SpecTable(Text = PipingDBLocalizationDictionary.Труба, Category = PipingDBLocalizationDictionary.Трубы)]
public sealed class DbPipeRef : DbFixtureRef
{
    /// <summary>
    /// Static, so a change made through AssuranceFactorStatic applies to every DbPipeRef at once.
    /// It starts at 1.1.
    /// </summary>
    private static double _assuranceFactor = 1.1;

    /// <summary>
    /// Returns null when DbRef is not a DbPipe.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public new DbPipe? Db => DbRef as DbPipe;

    public static double AssuranceFactorStatic
    {
        get => _assuranceFactor;
        // A value below 1 is ignored without error. For example, setting 0.9 leaves the previous
        // factor in place.
        set
        {
            if (value >= 1)
            {
                _assuranceFactor = value;
            }
        }
    }

    /// <summary>
    /// An instance view of the shared static value, so every row in a specification shows the same
    /// factor.
    /// </summary>
    [SpecField(Text = CaeModelLocalizationDictionary.КоэффициентЗапасаПрочности)]
    public double AssuranceFactor => AssuranceFactorStatic;

    /// <inheritdoc />
    protected override IDbObject? EmptyDbRef() => DbPipe.EmptyObjRef;
}
