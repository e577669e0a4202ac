/*
 * Extends a WPF radio button with ten dependency properties that hold the display values for one
 * pricing option: a title, new, old and monthly prices as text, a currency label, license text,
 * two visibility settings, a corner radius and a boolean flag. The static constructor registers
 * each property with its default. The wrappers only forward to GetValue and SetValue, so values
 * from XAML, bindings and styles all go through the dependency property system. The class adds no
 * behavior beyond storing these values.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxdeNia.Controls;

public class OrderRadioButtonEx : RadioButton
{
    /// <summary>
    /// Assigned in the static constructor rather than inline, which still registers every field
    /// before any instance can read or write it.
    /// </summary>
    public static readonly DependencyProperty CornerRadiusProperty;

    public static readonly DependencyProperty VisibilityTitleProperty;

    public static readonly DependencyProperty ComboTitleProperty;

    public static readonly DependencyProperty NewPriceProperty;

    public static readonly DependencyProperty PriceLabelProperty;

    public static readonly DependencyProperty OldPriceProperty;

    public static readonly DependencyProperty VisibilityMonthlyProperty;

    public static readonly DependencyProperty MonthlyPriceProperty;

    public static readonly DependencyProperty LicenseTextProperty;

    public static readonly DependencyProperty TemplateChooseProperty;

    /// <summary>
    /// The default comes from default(CornerRadius), which sets all four corners to zero.
    /// </summary>
    public CornerRadius CornerRadius
    {
        get
        {
            return (CornerRadius)GetValue(CornerRadiusProperty);
        }
        set
        {
            SetValue(CornerRadiusProperty, value);
        }
    }

    /// <summary>
    /// Defaults to Collapsed, so the title takes no layout space until it is set to Visible.
    /// </summary>
    public Visibility VisibilityTitle
    {
        get
        {
            return (Visibility)GetValue(VisibilityTitleProperty);
        }
        set
        {
            SetValue(VisibilityTitleProperty, value);
        }
    }

    public string ComboTitle
    {
        get
        {
            // Each string getter calls ToString on the stored object; every registered string
            // default is non-null, either empty or "0".
            return GetValue(ComboTitleProperty).ToString();
        }
        set
        {
            SetValue(ComboTitleProperty, value);
        }
    }

    /// <summary>
    /// Prices are kept as text with a default of "0", so nothing here parses or formats numbers and
    /// a binding shows whatever string it supplies.
    /// </summary>
    public string NewPrice
    {
        get
        {
            return GetValue(NewPriceProperty).ToString();
        }
        set
        {
            SetValue(NewPriceProperty, value);
        }
    }

    public string PriceLabel
    {
        get
        {
            return GetValue(PriceLabelProperty).ToString();
        }
        set
        {
            SetValue(PriceLabelProperty, value);
        }
    }

    public string OldPrice
    {
        get
        {
            return GetValue(OldPriceProperty).ToString();
        }
        set
        {
            SetValue(OldPriceProperty, value);
        }
    }

    /// <summary>
    /// Defaults to Hidden rather than Collapsed, so the monthly area still reserves its layout
    /// space while invisible.
    /// </summary>
    public Visibility VisibilityMonthly
    {
        get
        {
            return (Visibility)GetValue(VisibilityMonthlyProperty);
        }
        set
        {
            SetValue(VisibilityMonthlyProperty, value);
        }
    }

    public string MonthlyPrice
    {
        get
        {
            return GetValue(MonthlyPriceProperty).ToString();
        }
        set
        {
            SetValue(MonthlyPriceProperty, value);
        }
    }

    public string LicenseText
    {
        get
        {
            return GetValue(LicenseTextProperty).ToString();
        }
        set
        {
            SetValue(LicenseTextProperty, value);
        }
    }

    public bool TemplateChoose
    {
        get
        {
            return (bool)GetValue(TemplateChooseProperty);
        }
        set
        {
            SetValue(TemplateChooseProperty, value);
        }
    }

    public OrderRadioButtonEx()
    {
    }

    /// <summary>
    /// Each name string must match its wrapper property so that XAML and bindings resolve to the
    /// same registered property.
    /// </summary>
    static OrderRadioButtonEx()
    {
        CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(OrderRadioButtonEx), new PropertyMetadata(default(CornerRadius)));
        VisibilityTitleProperty = DependencyProperty.Register("VisibilityTitle", typeof(Visibility), typeof(OrderRadioButtonEx), new PropertyMetadata(Visibility.Collapsed));
        ComboTitleProperty = DependencyProperty.Register("ComboTitle", typeof(string), typeof(OrderRadioButtonEx), new PropertyMetadata(""));
        NewPriceProperty = DependencyProperty.Register("NewPrice", typeof(string), typeof(OrderRadioButtonEx), new PropertyMetadata("0"));
        OldPriceProperty = DependencyProperty.Register("OldPrice", typeof(string), typeof(OrderRadioButtonEx), new PropertyMetadata("0"));
        // The currency label starts as "USD" until a style or binding sets another value.
        PriceLabelProperty = DependencyProperty.Register("PriceLabel", typeof(string), typeof(OrderRadioButtonEx), new PropertyMetadata("USD"));
        VisibilityMonthlyProperty = DependencyProperty.Register("VisibilityMonthly", typeof(Visibility), typeof(OrderRadioButtonEx), new PropertyMetadata(Visibility.Hidden));
        MonthlyPriceProperty = DependencyProperty.Register("MonthlyPrice", typeof(string), typeof(OrderRadioButtonEx), new PropertyMetadata("0"));
        LicenseTextProperty = DependencyProperty.Register("LicenseText", typeof(string), typeof(OrderRadioButtonEx), new PropertyMetadata(""));
        TemplateChooseProperty = DependencyProperty.Register("TemplateChoose", typeof(bool), typeof(OrderRadioButtonEx), new PropertyMetadata(false));
    }
}
