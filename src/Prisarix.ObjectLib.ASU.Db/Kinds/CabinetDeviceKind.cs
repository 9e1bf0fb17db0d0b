using System;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

// Вариация шкафного устройства.
//
public abstract class CabinetDeviceKind
{

// Известные вариации шкафных устройств.

private static readonly ImmutableArray<CabinetDeviceKind> RowKinds = ImmutableArray.Create<CabinetDeviceKind>(
	ControllerKind.Instance,
	ModuleKind.Instance,
	IoModuleKind.Instance,
	PowerSupplyKind.Instance
	);

// Приставит ли вниз под собой это шкафное устройство устройство данной
// вариации.

public abstract bool Takes(CabinetDeviceKind child);

// Связывает ли другая вариация себя с данной.
//
protected abstract bool IsLinkedBy(CabinetDeviceKind other);

// Буквенный код приставки позиции шкафного устройства.
//
public virtual string LetterCodeIn(
	AsuLetterCodes codes
	)
{
	Guard.ThrowIf.Argument.IsNull(codes);

	return codes.CabinetDevice;
}

// Связаны ли две вариации. Симметрично: проверяется в обе стороны.
//
public bool LinksWith(
	CabinetDeviceKind other
	)
{
	Guard.ThrowIf.Argument.IsNull(other);

	// Either side may declare the link, so each pair needs its marker interface on only one kind.
	return IsLinkedBy(other) || other.IsLinkedBy(this);
}

// Связана ли вариация хотя бы с одной из известных.

public bool LinksWithAny =>
	RowKinds.Any(LinksWith);

// Таблица каталога устройств вариации; null — своей таблицы нет.
//
public virtual System.Type CatalogTable =>
	null;

// Вариации, которые приставит вниз данное устройство, в порядке известных
// вариаций.
//
public ImmutableArray<CabinetDeviceKind> Children =>
	RowKinds
	.Where(Takes)
	.ToImmutableArray();

// Таблицы каталога устройств, которые приставит вниз данное устройство.
//
public ImmutableArray<System.Type> ChildTables =>
	Children
	.Select(child => child.CatalogTable)
	.OfType<System.Type>()
	.ToImmutableArray();

// Приставит ли вниз данное устройство устройство каталога.
//
public bool TakesDevice(
	IDbObject device
	)
{
	// A device outside every known kind is never taken.
	CabinetDeviceKind kind = For(device);

	return kind is not null &&
		Takes(kind);
}

// Подключается ли устройство данной вариации к порту по его линку.

public bool HangsOn(
	DbOpsTrainKitItem port
	)
{
	Guard.ThrowIf.Argument.IsNull(port);

	// A port with no train (TrainId zero or less) or with no device link cannot carry a child.
	return port.TrainId > 0 &&
		port.DeviceLink() is OpsLinkTypeEnum link &&
		HangsBy(link);
}

// Есть ли у данной вариации свои порты.
//
public virtual bool TakesSignals =>
	true;

// Порты устройства, кроме тех, через которые подключается данная вариация.
//
public ImmutableArray<DbOpsTrainKitItem> StandingPorts(
	IDbObject device
	) =>
	(TakesSignals
		? device?.Connections() ?? ImmutableArray<DbOpsTrainKitItem>.Empty
		: ImmutableArray<DbOpsTrainKitItem>.Empty)
	.Where(
		connection => connection.DeviceLink() is not OpsLinkTypeEnum link ||
			!HangsBy(link)
		)
	.ToImmutableArray();

// Порты устройства, кроме порта upstream.
//
public virtual ImmutableArray<DbOpsTrainKitItem> PortsHangingBy(
	IDbObject device,
	DbOpsTrainKitItem upstream
	) =>
	(device?.Connections() ?? ImmutableArray<DbOpsTrainKitItem>.Empty)
	.Where(connection => !ReferenceEquals(connection, upstream))
	.ToImmutableArray();

// Подключается ли вариация по данному линку.

protected virtual bool HangsBy(
	OpsLinkTypeEnum e
	) =>
	false;

// Относится ли устройство каталога к данной вариации.
//
protected virtual bool StandsFor(
	IDbObject e
	) =>
	false;

// Вариация шкафного устройства каталога; null — устройство не шкафное.
//
public static CabinetDeviceKind For(
	IDbObject catalogDevice
	) =>
	RowKinds.FirstOrDefault(kind => kind.StandsFor(catalogDevice));

// Обход устройства каталога по его вариации.
//
public static T Accept<T>(
	IDbObject catalogDevice,
	ICabinetDeviceVisitor<T> visitor
	)
	where T : class
{
	Guard.ThrowIf.Argument.IsNull(visitor);

	return For(catalogDevice) is CabinetDeviceKind kind
		? kind.AcceptOwn(catalogDevice, visitor)
		: null;
}

// Обход по таблице вариации. Пусто — устройство не из таблицы этой вариации.
//
protected virtual T AcceptOwn<T>(
	IDbObject catalogDevice,
	ICabinetDeviceVisitor<T> visitor
	)
	where T : class =>
	null;

// Вариация устройства каталога; без своей вариации — контроллер.
//
public static CabinetDeviceKind OfRow(
	IDbObject catalogDevice
	) =>
	For(catalogDevice) ?? ControllerKind.Instance;
}

// Вариация шкафного устройства с местом своего подключения в матрице.
//
public abstract class CabinetDeviceKind<TSelf> : CabinetDeviceKind
	where TSelf : CabinetDeviceKind<TSelf>
{
public override bool Takes(CabinetDeviceKind child)
{
	Guard.ThrowIf.Argument.IsNull(child);

	// Nesting is declared on the child's type: a kind goes under TSelf only when it implements
	// IChildOf<TSelf>.
	return child is IChildOf<TSelf>;
}

protected override bool IsLinkedBy(CabinetDeviceKind other)
{
	Guard.ThrowIf.Argument.IsNull(other);

	return other is ILinksWith<TSelf>;
}
}

// Вариация шкафного устройства, приписанная своей таблице каталога.
//
public abstract class CabinetDeviceKind<TSelf, TCatalog> : CabinetDeviceKind<TSelf>
	where TSelf : CabinetDeviceKind<TSelf, TCatalog>
	where TCatalog : DbOpsDevice
{
// Обход устройства своей таблицы.
//
protected abstract T Visit<T>(
	TCatalog device,
	ICabinetDeviceVisitor<T> visitor
	)
	where T : class;

// Таблица, по которой объявлена вариация.
//
public override System.Type CatalogTable =>
	typeof(TCatalog);

// Относится ли устройство каталога к своей таблице.
//
protected override bool StandsFor(
	IDbObject device
	) =>
	device is TCatalog;

// Обход по своей таблице; устройству другой таблицы — пусто.
//
protected sealed override T AcceptOwn<T>(
	IDbObject catalogDevice,
	ICabinetDeviceVisitor<T> visitor
	)
	where T : class
{
	Guard.ThrowIf.Argument.IsNull(visitor);

	// For already picked this kind by the same type test, so null here only comes from a direct
	// call with a device of another table.
	return catalogDevice is TCatalog device
		? Visit(device, visitor)
		: null;
}
}
