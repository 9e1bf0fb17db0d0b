/*
 * Holds the editable letter codes that prefix the position designations of ASU equipment:
 * cabinets, nodes, sensors, switching gear, actuators, cabinet devices and system elements. Every
 * code is a string property backed by a private field with a default, and every setter rejects
 * null before storing the value. The Serialize, PropertyOrder and Property attributes have each
 * code saved with the object and shown in a property editor, numbered 1 to 27 and grouped by
 * category. Cabinet device kinds read CabinetDevice from an instance of this class through
 * LetterCodeIn.
 */
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;

namespace Prisarix.ObjectLib.ASU.Db.Marking;

// Буквенные коды позиций оборудования АСУ.

public sealed class AsuLetterCodes
{
// Приставка к номеру шкафа.

[Serialize]
[PropertyOrder(1)]
[Property(
	Text = AsuDbLocalizationDictionary.Шкаф,
	Category = AsuDbLocalizationDictionary.ШкафыИКомплексы
	)
]
public string Cabinet
{
	// The getter returns the stored field as is, so it returns whatever the last accepted
	// assignment or the field default left there.
	get
	{
		return _cabinet;
	}

	set
	{
		// Null is refused here, but an empty string passes and becomes a code with no letters, so
		// a position then starts straight with its number.
		Guard.ThrowIf.Argument.IsNull(value);

		_cabinet = value;
	}
}

/// <summary>
/// Cabinet, Node and the three system-element codes take their defaults from the localization
/// dictionary when each instance is created, so the language active at that moment decides them;
/// the other codes default to fixed Latin letters.
/// </summary>
private string _cabinet = AsuDbLocalizationDictionary.ПрефиксПозицииШкафа.GetLocalizedString();

// Приставка к номеру комплекса.

[Serialize]
[PropertyOrder(2)]
[Property(
	Text = AsuDbLocalizationDictionary.Комплекс,
	Category = AsuDbLocalizationDictionary.ШкафыИКомплексы
	)
]
public string Node
{
	get
	{
		return _node;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_node = value;
	}
}

/// <summary>
/// The Node default comes from the dictionary in the same way as the Cabinet default, under its own
/// key.
/// </summary>
private string _node = AsuDbLocalizationDictionary.ПрефиксКомплексаПоУмолчанию.GetLocalizedString();

/// <summary>
/// From here to OtherSensor the codes fall under the sensor category, with PropertyOrder continuing
/// from 3 so the editor lists them after the cabinet and node codes.
/// </summary>
[Serialize]
[PropertyOrder(3)]
[Property(
	Text = AsuDbLocalizationDictionary.Температура,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string Temperature
{
	get
	{
		return _temperature;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_temperature = value;
	}
}

private string _temperature = "T";

[Serialize]
[PropertyOrder(4)]
[Property(
	Text = AsuDbLocalizationDictionary.Давление,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string Pressure
{
	get
	{
		return _pressure;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_pressure = value;
	}
}

/// <summary>
/// Pressure defaults to P, which is also the first letter of the PS and PDS defaults below, so
/// matching a designation on its leading letters alone cannot tell these kinds apart.
/// </summary>
private string _pressure = "P";

[Serialize]
[PropertyOrder(5)]
[Property(
	Text = AsuDbLocalizationDictionary.Расход,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string Flow
{
	get
	{
		return _flow;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_flow = value;
	}
}

private string _flow = "F";

[Serialize]
[PropertyOrder(6)]
[Property(
	Text = AsuDbLocalizationDictionary.Уровень,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string Level
{
	get
	{
		return _level;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_level = value;
	}
}

private string _level = "L";

[Serialize]
[PropertyOrder(7)]
[Property(
	Text = AsuDbLocalizationDictionary.Перемещение,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string Displacement
{
	get
	{
		return _displacement;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_displacement = value;
	}
}

private string _displacement = "G";

[Serialize]
[PropertyOrder(8)]
[Property(
	Text = AsuDbLocalizationDictionary.Положение,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string Position
{
	get
	{
		return _position;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_position = value;
	}
}

/// <summary>
/// Position defaults to G, the same letter as Displacement and PowerSupply, so under default
/// settings these three kinds get designations with the same prefix.
/// </summary>
private string _position = "G";

[Serialize]
[PropertyOrder(9)]
[Property(
	Text = AsuDbLocalizationDictionary.Вес,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string Weight
{
	get
	{
		return _weight;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_weight = value;
	}
}

private string _weight = "W";

[Serialize]
[PropertyOrder(10)]
[Property(
	Text = AsuDbLocalizationDictionary.Анализатор,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string Analyzer
{
	get
	{
		return _analyzer;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_analyzer = value;
	}
}

/// <summary>
/// Most sensor defaults are single letters: T, P, F, L, G, W, Q, X and E.
/// </summary>
private string _analyzer = "Q";

[Serialize]
[PropertyOrder(11)]
[Property(
	Text = AsuDbLocalizationDictionary.Прочее,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string OtherSensor
{
	get
	{
		return _otherSensor;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_otherSensor = value;
	}
}

/// <summary>
/// OtherSensor and OtherSwitching use the same Прочее display text and differ only in category, so
/// the category is what tells them apart in the editor.
/// </summary>
private string _otherSensor = "X";

[Serialize]
[PropertyOrder(12)]
[Property(
	Text = AsuDbLocalizationDictionary.ЧувствительныйЭлемент,
	Category = AsuDbLocalizationDictionary.Датчики
	)
]
public string SensingElement
{
	get
	{
		return _sensingElement;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_sensingElement = value;
	}
}

private string _sensingElement = "E";

/// <summary>
/// From here to OtherSwitching the codes fall under the switching-equipment category.
/// </summary>
[Serialize]
[PropertyOrder(13)]
[Property(
	Text = AsuDbLocalizationDictionary.ПромежуточноеРеле,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string IntermediateRelay
{
	get
	{
		return _intermediateRelay;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_intermediateRelay = value;
	}
}

private string _intermediateRelay = "K";

[Serialize]
[PropertyOrder(14)]
[Property(
	Text = AsuDbLocalizationDictionary.РелеВремени,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string TimeRelay
{
	get
	{
		return _timeRelay;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_timeRelay = value;
	}
}

/// <summary>
/// TimeRelay defaults to K, the same as IntermediateRelay and OtherSwitching, so under default
/// settings these designations share a prefix and are numbered as one series wherever they are
/// numbered by prefix.
/// </summary>
private string _timeRelay = "K";

[Serialize]
[PropertyOrder(15)]
[Property(
	Text = AsuDbLocalizationDictionary.КонтакторПускатель,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string Contactor
{
	get
	{
		return _contactor;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_contactor = value;
	}
}

/// <summary>
/// Contactor is the first default longer than one letter; PS, PDS, LS, TS and FS follow. Code that
/// reads these values must not assume a code is a single character.
/// </summary>
private string _contactor = "KM";

[Serialize]
[PropertyOrder(16)]
[Property(
	Text = AsuDbLocalizationDictionary.РелеДавления,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string PressureSwitch
{
	get
	{
		return _pressureSwitch;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_pressureSwitch = value;
	}
}

private string _pressureSwitch = "PS";

[Serialize]
[PropertyOrder(17)]
[Property(
	Text = AsuDbLocalizationDictionary.РелеПерепадаДавления,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string DifferentialPressureSwitch
{
	get
	{
		return _differentialPressureSwitch;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_differentialPressureSwitch = value;
	}
}

private string _differentialPressureSwitch = "PDS";

[Serialize]
[PropertyOrder(18)]
[Property(
	Text = AsuDbLocalizationDictionary.РелеУровня,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string LevelSwitch
{
	get
	{
		return _levelSwitch;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_levelSwitch = value;
	}
}

private string _levelSwitch = "LS";

[Serialize]
[PropertyOrder(19)]
[Property(
	Text = AsuDbLocalizationDictionary.РелеТемпературы,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string TemperatureSwitch
{
	get
	{
		return _temperatureSwitch;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_temperatureSwitch = value;
	}
}

private string _temperatureSwitch = "TS";

[Serialize]
[PropertyOrder(20)]
[Property(
	Text = AsuDbLocalizationDictionary.РелеРасхода,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string FlowSwitch
{
	get
	{
		return _flowSwitch;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_flowSwitch = value;
	}
}

private string _flowSwitch = "FS";

[Serialize]
[PropertyOrder(21)]
[Property(
	Text = AsuDbLocalizationDictionary.Прочее,
	Category = AsuDbLocalizationDictionary.КоммутационноеОборудование
	)
]
public string OtherSwitching
{
	get
	{
		return _otherSwitching;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_otherSwitching = value;
	}
}

private string _otherSwitching = "K";

[Serialize]
[PropertyOrder(22)]
[Property(
	Text = AsuDbLocalizationDictionary.ИсполнительныйМеханизм,
	Category = AsuDbLocalizationDictionary.ИсполнительныеМеханизмы
	)
]
public string Actuator
{
	get
	{
		return _actuator;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_actuator = value;
	}
}

private string _actuator = "Y";

/// <summary>
/// CabinetDevice is the code CabinetDeviceKind.LetterCodeIn returns unless a kind overrides that
/// method, so one value here can prefix controllers, modules and I/O modules alike.
/// </summary>
[Serialize]
[PropertyOrder(23)]
[Property(
	Text = AsuDbLocalizationDictionary.КонтроллерыИМодули,
	Category = AsuDbLocalizationDictionary.УстройстваШкафов
	)
]
public string CabinetDevice
{
	get
	{
		return _cabinetDevice;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_cabinetDevice = value;
	}
}

private string _cabinetDevice = "A";

[Serialize]
[PropertyOrder(24)]
[Property(
	Text = AsuDbLocalizationDictionary.ИсточникПитания,
	Category = AsuDbLocalizationDictionary.УстройстваШкафов
	)
]
public string PowerSupply
{
	get
	{
		return _powerSupply;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_powerSupply = value;
	}
}

/// <summary>
/// PowerSupply has a separate code in the cabinet-device category, but its default G is the same as
/// the Displacement and Position defaults.
/// </summary>
private string _powerSupply = "G";

/// <summary>
/// The last three codes fall under the system-elements category, and their defaults come from
/// localized prefixes rather than fixed letters.
/// </summary>
[Serialize]
[PropertyOrder(25)]
[Property(
	Text = AsuDbLocalizationDictionary.Система,
	Category = AsuDbLocalizationDictionary.ЭлементыСистемы
	)
]
public string System
{
	get
	{
		return _system;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_system = value;
	}
}

private string _system = AsuDbLocalizationDictionary.ПрефиксКодаСистемы.GetLocalizedString();

[Serialize]
[PropertyOrder(26)]
[Property(
	Text = AsuDbLocalizationDictionary.ТерриториальныйБлок,
	Category = AsuDbLocalizationDictionary.ЭлементыСистемы
	)
]
public string TerritorialBlock
{
	get
	{
		return _territorialBlock;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_territorialBlock = value;
	}
}

private string _territorialBlock = AsuDbLocalizationDictionary.ПрефиксКодаТерриториальногоБлока.GetLocalizedString();

[Serialize]
[PropertyOrder(27)]
[Property(
	Text = AsuDbLocalizationDictionary.ФункциональнаяПодсистема,
	Category = AsuDbLocalizationDictionary.ЭлементыСистемы
	)
]
public string FunctionalSubsystem
{
	get
	{
		return _functionalSubsystem;
	}

	set
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_functionalSubsystem = value;
	}
}

/// <summary>
/// FunctionalSubsystem is the last code, with PropertyOrder 27. Like every code above, it keeps its
/// default until a non-null value is assigned.
/// </summary>
private string _functionalSubsystem = AsuDbLocalizationDictionary.ПрефиксКодаФункциональнойПодсистемы.GetLocalizedString();
}
