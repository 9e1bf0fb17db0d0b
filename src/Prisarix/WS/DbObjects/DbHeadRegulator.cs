/*
 * Pairs a specification reference with the DbHeadRegulator data type, which its attribute
 * registers under the name HeadRegulator and excludes from the VentiluationWater application.
 * DbHeadRegulatorRef casts DbRef to DbHeadRegulator and, as its empty fallback, returns the static
 * EmptyObjRef. Only SetEmptyObject writes that property, so the fallback is null before the call,
 * and later calls replace it for all instances.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Studio;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof (DbHeadRegulator))]
[SpecTable (Text = PipingDBLocalizationDictionary.РегуляторДавления, Category = PipingDBLocalizationDictionary.Арматура)]
public sealed class DbHeadRegulatorRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public DbHeadRegulator Db => DbRef as DbHeadRegulator;

    #region Overrides

    protected override IDbObject EmptyDbRef()
    {
        return DbHeadRegulator.EmptyObjRef;
    }

    #endregion Overrides
}

[DataType (Name = "HeadRegulator",
           Text = PipingDBLocalizationDictionary.РегуляторДавления,
           Category = PipingDBLocalizationDictionary.Устройства_ЗапорнаяАрматура,
           ExceptApplication = [ApplicationTypeEnum.VentiluationWater])]
public sealed class DbHeadRegulator : DbMaterialFixture
{
    #region Методы

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    #endregion Методы

    #region Свойства

    public static IDbObject EmptyObjRef { get; private set; }

    #endregion Свойства
}
