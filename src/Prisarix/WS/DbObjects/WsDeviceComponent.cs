/*
 * Holds a device component's descriptive values as read-only properties for a property grid and
 * data fields, with a cancelable change protocol on Category. All values except DbId are strings.
 * Each non-nullable string starts as an empty string, while Category starts null and Url has no
 * initializer. Count and MeasureUnit carry DefaultValue metadata but still start empty in a newly
 * constructed object. Setting Category ignores an unchanged value, then asks CategoryChanging
 * handlers whether to cancel, and only then stores the value and raises CategoryChanged.
 * PropertyChanged is raised only when a caller invokes OnPropertyChanged.
 */
namespace Prisarix.WS.DbObjects;

/// <summary>
/// Device component.
/// </summary>
[DataType(Name = "DeviceComponent", Text = PlatformLocalizationDictionary.ЗапорнаяАрматура, Category = PipingDBLocalizationDictionary.Устройства_Комплектующие, Visible = false)]
public sealed class WsDeviceComponent : ICategoryProvider, INotifyPropertyChanged, IDbIdProvider, IUrlProvider
{
    /// <summary>
    /// Backing store for Category; it has no initializer, so a new component reports a null
    /// category until one is set.
    /// </summary>
    private string _category;

    /// <summary>
    /// Device name.
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Main = true)]
    [Property(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// GOST.
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Стандарт)]
    [Property(Text = PipingDBLocalizationDictionary.Стандарт, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string Standart { get; set; } = string.Empty;

    /// <summary>
    /// Нomenclature.
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Код)]
    [Property(Text = PlatformLocalizationDictionary.Код, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string Code { get; set; } = string.Empty;

    /// <summary>
    /// Mass.
    /// </summary>
    [PropertyOrder(103)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса)]
    [Property(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string Mass { get; set; } = string.Empty;

    /// <summary>
    /// Device producer.
    /// </summary>
    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель)]
    [Property(Text = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string Manufacturer { get; set; } = string.Empty;

    /// <summary>
    /// Location url.
    /// </summary>
    [PropertyOrder(105)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url", Description = PlatformLocalizationDictionary.АдресСтраницыВСети, EditorType = typeof(UrlEditor))]
    [Property(Text = PlatformLocalizationDictionary.Url, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string? Url { get; set; }

    /// <summary>
    /// Count.
    /// </summary>
    [PropertyOrder(106)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Количество, DefaultValue = "1")]
    [Property(Text = PlatformLocalizationDictionary.Количество, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string Count { get; set; } = string.Empty;

    /// <summary>
    /// Measure unit.
    /// </summary>
    [PropertyOrder(107)]
    [DataFieldPrimitive(DefaultValue = PipingDBLocalizationDictionary.Шт_, Text = PlatformLocalizationDictionary.ЕдИзм)]
    [Property(Text = PlatformLocalizationDictionary.ЕдИзм, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    [EldezaProperty(typeof(EldezaProductMeasurementUnitPropertySetter), false)]
    public string MeasureUnit { get; set; } = string.Empty;

    /// <summary>
    /// Comments.
    /// </summary>
    [PropertyOrder(108)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Основание, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
    [Property(Text = PlatformLocalizationDictionary.Основание, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Category.
    /// </summary>
    [PropertyOrder(109)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория)]
    [Property(Text = PlatformLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.Дополнительные, ReadOnly = true)]
    public string? Category
    {
        get => _category;
        set
        {
            // Equal values return here without consulting or raising either event; for example,
            // setting null on a fresh instance does nothing.
            if (_category == value)
            { 
                return;
            }
            // A true result means a handler asked to cancel, so the old value stays and
            // CategoryChanged is not raised.
            if (OnCategoryChanging())
            {
                return;
            }
            // Assignment comes before the event so that CategoryChanged handlers read the new
            // value through Category.
            _category = value;
            OnCategoryChanged();
        }
    }

    /// <summary>
    /// Returns Name, so anything that displays the object via ToString shows its name.
    /// </summary>
    public override string? ToString() => Name;


    public event CancelEventHandler? CategoryChanging;
    public event EventHandler? CategoryChanged;

    /// <summary>
    /// Sends EventArgs.Empty, so handlers must read Category to learn the new value.
    /// </summary>
    private void OnCategoryChanged() => CategoryChanged?.Invoke(this, EventArgs.Empty);

    private bool OnCategoryChanging()
    {
        // With no subscribers the change is always allowed.
        if (CategoryChanging == null)
        {
            return false;
        }
        // All subscribers share one CancelEventArgs, so any handler may set Cancel and a later one
        // may clear it; the value left after the last handler decides.
        var e = new CancelEventArgs();
        CategoryChanging(this, e);
        return e.Cancel;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Public so outside code can raise a notification; no setter in this class calls it, including
    /// Category's.
    /// </summary>
    public void OnPropertyChanged(PropertyChangedEventArgs e) => PropertyChanged?.Invoke(this, e);

    /// <summary>
    /// Plain auto-property with no change notification; it is 0 until assigned.
    /// </summary>
    public int DbId { get; set; }
}
