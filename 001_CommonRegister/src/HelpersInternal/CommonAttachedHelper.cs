/*
 * Provides general-purpose WPF attached properties that any DependencyObject can carry and that
 * styles and templates can read back: brushes, icons, sizes, text, numbers and layout hints. Every
 * property is registered on CommonAttachedHelper with AffectsRender and Inherits. A value set on
 * an ancestor therefore flows down to descendants that have no value of their own, and a change
 * asks the element to render again. Each property has a typed static Get/Set pair; some pairs call
 * GetValue/SetValue directly and others go through the untyped GetAttachedValue/SetAttachedValue
 * helpers at the end, with the same effect. An unset property returns the default from its
 * registration metadata.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

#endregion

namespace CommonRegister.HelpersInternal
{
    // 前景。几乎是文字，偶尔也会是图标。

    // 背景。图像都可以调，除了按下打勾后。
    internal class CommonAttachedHelper
    {
        #region 统一

        /// <summary>边角弧度</summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached(nameof(CornerRadius),
                typeof(CornerRadius), typeof(CommonAttachedHelper), new FrameworkPropertyMetadata(new CornerRadius(),
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>角度二</summary>
        public static readonly DependencyProperty CornerRadius2Property =
            DependencyProperty.RegisterAttached("CornerRadius2", typeof(CornerRadius), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(new CornerRadius(),
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>边框画刷_按下打勾</summary>
        public static readonly DependencyProperty PressCheckBrushProperty =
            DependencyProperty.RegisterAttached("PressCheckBrush", typeof(Brush), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>禁用画刷</summary>
        // 应该叫禁用背景
        public static readonly DependencyProperty DisableBrushProperty =
            DependencyProperty.RegisterAttached("DisableBrush", typeof(Brush), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>划过的前景</summary>
        public static readonly DependencyProperty ForeOverBrushProperty =
            DependencyProperty.RegisterAttached("ForeOverBrush", typeof(Brush), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>按下后打勾的前景</summary>
        public static readonly DependencyProperty ForePressCheckBrushProperty =
            DependencyProperty.RegisterAttached("ForePressCheckBrush", typeof(Brush), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>禁用前景</summary>
        public static readonly DependencyProperty ForeDisableBrushProperty =
            DependencyProperty.RegisterAttached("ForeDisableBrush", typeof(Brush), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>禁用图标</summary>
        public static readonly DependencyProperty DisableIconProperty =
            DependencyProperty.RegisterAttached("DisableIcon", typeof(object), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>第三个图标</summary>
        // 暂未从属性里的内容里设置，需直接代码设置
        public static readonly DependencyProperty ThirdIconProperty =
            DependencyProperty.RegisterAttached("ThirdIcon", typeof(object), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(default(object), FrameworkPropertyMetadataOptions.AffectsRender |
                                                               FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>按下图标</summary>
        public static readonly DependencyProperty PressIconProperty =
            DependencyProperty.RegisterAttached("PressIcon", typeof(object), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>按下后打勾控件的图标</summary>
        public static readonly DependencyProperty PressCheckIconProperty =
            DependencyProperty.RegisterAttached("PressCheckIcon", typeof(object), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>划过背景</summary>
        public static readonly DependencyProperty OverBrushProperty =
            DependencyProperty.RegisterAttached("OverBrush", typeof(Brush), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>方向</summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.RegisterAttached(nameof(Orientation), typeof(Orientation), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(Orientation.Horizontal,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>文本</summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        // 内边距
        /// <summary>内边框距离</summary>
        public static readonly DependencyProperty PaddingProperty =
            DependencyProperty.RegisterAttached("Padding", typeof(Thickness), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(new Thickness(),
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        // 没有统一边框厚度的接口

        /// <summary>边框厚度</summary>
        public static readonly DependencyProperty ThicknessProperty =
            DependencyProperty.RegisterAttached("Thickness", typeof(Thickness), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(new Thickness(),
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>数字</summary>
        public static readonly DependencyProperty IntValueProperty =
            DependencyProperty.RegisterAttached("IntValue", typeof(int), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        // 弹出框带小数使我更方便。包括：数值气泡、进度显示气泡。

        /// <summary>数字</summary>
        public static readonly DependencyProperty DoubleValueProperty =
            DependencyProperty.RegisterAttached("DoubleValue", typeof(double), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(0d,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>边框粗细</summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.RegisterAttached("StrokeThickness", typeof(double), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(0d,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>布尔值</summary>
        /// <remarks>与控件模版存在一定的竞争。尽量先使用其他属性。</remarks>
        public static readonly DependencyProperty BoolValueProperty =
            DependencyProperty.RegisterAttached("BoolValue", typeof(bool), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(false,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>可见性</summary>
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.RegisterAttached(nameof(Visibility), typeof(Visibility), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(Visibility.Visible,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>宽度</summary>
        public static readonly DependencyProperty IconWidthProperty =
            DependencyProperty.RegisterAttached("IconWidth", typeof(double), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>高度</summary>
        public static readonly DependencyProperty IconHeightProperty =
            DependencyProperty.RegisterAttached("IconHeight", typeof(double), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>图标</summary>
        public static readonly DependencyProperty Icon2Property =
            DependencyProperty.RegisterAttached("Icon2", typeof(object), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>按下的图标</summary>
        public static readonly DependencyProperty PressIcon2Property =
            DependencyProperty.RegisterAttached("PressIcon2", typeof(object), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>图标颜色</summary>
        // 图标几乎都是单色，可以显示不同的颜色。
        public static readonly DependencyProperty IconBrushProperty =
            DependencyProperty.RegisterAttached("IconBrush", typeof(Brush), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        #region 位置

        /// <summary>位置</summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.RegisterAttached("Placement", typeof(PlacementMode), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(PlacementMode.Absolute,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        /// <summary>透明程度</summary>
        public static readonly DependencyProperty OpacityProperty =
            DependencyProperty.RegisterAttached("Opacity", typeof(double), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(0.0,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        #region 文档方面的措施

        /// <summary>停靠</summary>
        /// <remarks>文本或图形出现左上角、居中等位置</remarks>
        public static readonly DependencyProperty DockProperty =
            DependencyProperty.RegisterAttached("Dock", typeof(Dock), typeof(CommonAttachedHelper),
                new FrameworkPropertyMetadata(Dock.Left,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>边角弧度</summary>
        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static CornerRadius GetCornerRadius(DependencyObject obj)
        {
            // Unboxes the stored CornerRadius. If neither this element nor any ancestor sets it,
            // the metadata default new CornerRadius() comes back, which is zero on all four
            // corners. Because the property inherits, setting new CornerRadius(4) on a panel makes
            // this return 4 on each corner for every child without its own value.
            return (CornerRadius) obj.GetValue(CornerRadiusProperty);
        }


        public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
        {
            // SetValue stores a local value on this element, which takes priority over any
            // inherited one and becomes the value its own descendants inherit.
            obj.SetValue(CornerRadiusProperty, value);
        }


        /// <summary>
        /// The attribute tells designers to list the property on FrameworkElement and derived
        /// types; it sits on the getter and has no effect at run time.
        /// </summary>
        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static CornerRadius GetCornerRadius2(DependencyObject obj)
        {
            // CornerRadius2 is stored separately from CornerRadius, so setting one never changes
            // the other. The unbox cast holds because SetValue rejects values that are not
            // CornerRadius.
            return (CornerRadius) obj.GetValue(CornerRadius2Property);
        }


        public static void SetCornerRadius2(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(CornerRadius2Property, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetPressCheckBrush(DependencyObject obj)
        {
            // Goes through GetAttachedValue, which casts and calls GetValue just as the direct
            // calls elsewhere do. The Brush cast of the null default yields null, so callers get
            // null for an unset brush.
            return (Brush) GetAttachedValue(obj, PressCheckBrushProperty);
        }


        public static void SetPressCheckBrush(DependencyObject obj, Brush value)
        {
            // Passing null stores a local null, which still hides any brush inherited from an
            // ancestor; only clearing the local value lets inheritance apply again.
            SetAttachedValue(obj, PressCheckBrushProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetDisableBrush(DependencyObject obj)
        {
            // Inherited values are read too: a brush set once on a window reaches every descendant
            // that does not set its own.
            return (Brush) GetAttachedValue(obj, DisableBrushProperty);
        }


        public static void SetDisableBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(DisableBrushProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetForeOverBrush(DependencyObject obj)
        {
            // Read directly with GetValue; returns null until some element on the path to the root
            // sets it, since the default is null.
            return (Brush) obj.GetValue(ForeOverBrushProperty);
        }


        public static void SetForeOverBrush(DependencyObject obj, Brush value)
        {
            SetAttachedValue(obj, ForeOverBrushProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetForePressCheckBrush(DependencyObject obj)
        {
            // Null when unset, like the other brush properties; the cast does not fail on null.
            return (Brush) GetAttachedValue(obj, ForePressCheckBrushProperty);
        }


        public static void SetForePressCheckBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(ForePressCheckBrushProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetForeDisableBrush(DependencyObject obj)
        {
            // Reads the effective value, so a descendant's own setting wins over one set on a
            // container above it.
            return (Brush) GetAttachedValue(obj, ForeDisableBrushProperty);
        }


        public static void SetForeDisableBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(ForeDisableBrushProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetDisableIcon(DependencyObject obj)
        {
            // Icon properties are typed object, so any value can be stored and the consumer
            // decides how to show it; the default is null.
            return obj.GetValue(DisableIconProperty);
        }


        public static void SetDisableIcon(DependencyObject obj, object value)
        {
            obj.SetValue(DisableIconProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetThirdIcon(DependencyObject obj)
        {
            // Registered with default(object), which is null, the same default as the other icon
            // properties.
            return obj.GetValue(ThirdIconProperty);
        }


        public static void SetThirdIcon(DependencyObject obj, object value)
        {
            obj.SetValue(ThirdIconProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetPressIcon(DependencyObject obj)
        {
            // Same slot whether read here or through GetValue directly; GetAttachedValue only adds
            // the casts.
            return GetAttachedValue(obj, PressIconProperty);
        }


        public static void SetPressIcon(DependencyObject obj, object value)
        {
            SetAttachedValue(obj, PressIconProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetPressCheckIcon(DependencyObject obj)
        {
            // Reads directly while SetPressCheckIcon writes through SetAttachedValue; both use
            // PressCheckIconProperty, so the two paths agree.
            return obj.GetValue(PressCheckIconProperty);
        }


        public static void SetPressCheckIcon(DependencyObject obj, object value)
        {
            SetAttachedValue(obj, PressCheckIconProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetOverBrush(DependencyObject obj)
        {
            // Null when unset anywhere up the tree.
            return (Brush) GetAttachedValue(obj, OverBrushProperty);
        }


        public static void SetOverBrush(DependencyObject obj, Brush value)
        {
            SetAttachedValue(obj, OverBrushProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Orientation GetOrientation(DependencyObject obj)
        {
            // An element with no local or inherited value reads Orientation.Horizontal from the
            // metadata.
            return (Orientation) obj.GetValue(OrientationProperty);
        }


        public static void SetOrientation(DependencyObject obj, Orientation value)
        {
            obj.SetValue(OrientationProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static string GetText(DependencyObject obj)
        {
            // The string cast turns the null default into a null string, so an unset Text is null
            // rather than an empty string.
            return (string) GetAttachedValue(obj, TextProperty);
        }


        public static void SetText(DependencyObject obj, string value)
        {
            SetAttachedValue(obj, TextProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Thickness GetPadding(DependencyObject obj)
        {
            // Thickness is a value type, so the default comes back as zero on all four sides. The
            // property is registered with AffectsRender only, not AffectsMeasure or
            // AffectsArrange, so a change re-renders the element but does not by itself start a
            // new layout pass.
            return (Thickness) obj.GetValue(PaddingProperty);
        }


        public static void SetPadding(DependencyObject obj, Thickness value)
        {
            obj.SetValue(PaddingProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Thickness GetThickness(DependencyObject obj)
        {
            // Holds a four-sided Thickness; StrokeThickness below holds a single double, and the
            // two are independent.
            return (Thickness) GetAttachedValue(obj, ThicknessProperty);
        }


        public static void SetThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(ThicknessProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static int GetIntValue(DependencyObject obj)
        {
            // The unbox needs an int in the slot. The default is registered as the int 0, so an
            // unset element returns 0, and SetIntValue only ever stores an int.
            return (int) GetAttachedValue(obj, IntValueProperty);
        }


        public static void SetIntValue(DependencyObject obj, int value)
        {
            obj.SetValue(IntValueProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetDoubleValue(DependencyObject obj)
        {
            // The default is written as 0d so the boxed default is a double. Registering the int
            // literal 0 would fail metadata validation, and this (double) unbox would not accept a
            // boxed int.
            return (double) GetAttachedValue(obj, DoubleValueProperty);
        }


        public static void SetDoubleValue(DependencyObject obj, double value)
        {
            obj.SetValue(DoubleValueProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetStrokeThickness(DependencyObject obj)
        {
            // A single double with default 0, so an unset element reads a zero stroke.
            return (double) obj.GetValue(StrokeThicknessProperty);
        }


        public static void SetStrokeThickness(DependencyObject obj, double value)
        {
            obj.SetValue(StrokeThicknessProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static bool GetBoolValue(DependencyObject obj)
        {
            // Unset elements read false. Because the value inherits, setting true on a container
            // makes this return true for every descendant that has no local value.
            return (bool) obj.GetValue(BoolValueProperty);
        }


        public static void SetBoolValue(DependencyObject obj, bool value)
        {
            obj.SetValue(BoolValueProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Visibility GetVisibility(DependencyObject obj)
        {
            // This is its own attached property, not UIElement.Visibility. Setting it hides
            // nothing unless a style or template uses it, and its default is Visible.
            return (Visibility) obj.GetValue(VisibilityProperty);
        }


        public static void SetVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(VisibilityProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetIconWidth(DependencyObject obj)
        {
            // Read directly, while SetIconWidth writes through SetAttachedValue into the same
            // IconWidthProperty slot. Unset, it returns 0.0.
            return (double) obj.GetValue(IconWidthProperty);
        }


        public static void SetIconWidth(DependencyObject obj, double value)
        {
            SetAttachedValue(obj, IconWidthProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetIconHeight(DependencyObject obj)
        {
            // Default 0.0 like IconWidth, so a consumer gets 0 for an unset height.
            return (double) GetAttachedValue(obj, IconHeightProperty);
        }


        public static void SetIconHeight(DependencyObject obj, double value)
        {
            obj.SetValue(IconHeightProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetIcon2(DependencyObject obj)
        {
            // Null unless this element or an ancestor sets it; independent of the other icon
            // properties.
            return obj.GetValue(Icon2Property);
        }


        public static void SetIcon2(DependencyObject obj, object value)
        {
            SetAttachedValue(obj, Icon2Property, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static object GetPressIcon2(DependencyObject obj)
        {
            // Read through GetAttachedValue and written through SetAttachedValue; the result is
            // the same as direct GetValue/SetValue.
            return GetAttachedValue(obj, PressIcon2Property);
        }


        public static void SetPressIcon2(DependencyObject obj, object value)
        {
            SetAttachedValue(obj, PressIcon2Property, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Brush GetIconBrush(DependencyObject obj)
        {
            // Null when unset anywhere up the tree; the brush is a separate value from the
            // foreground brushes above.
            return (Brush) obj.GetValue(IconBrushProperty);
        }


        public static void SetIconBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(IconBrushProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static PlacementMode GetPlacement(DependencyObject obj)
        {
            // Unset elements read PlacementMode.Absolute from the metadata; the cast unboxes the
            // enum that GetAttachedValue returns.
            return (PlacementMode) GetAttachedValue(obj, PlacementProperty);
        }


        public static void SetPlacement(DependencyObject obj, PlacementMode value)
        {
            SetAttachedValue(obj, PlacementProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetOpacity(DependencyObject obj)
        {
            // Default 0.0, so an element with no local or inherited value reads 0, unlike
            // UIElement.Opacity, whose default is 1.
            return (double) GetAttachedValue(obj, OpacityProperty);
        }


        public static void SetOpacity(DependencyObject obj, double value)
        {
            SetAttachedValue(obj, OpacityProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Dock GetDock(DependencyObject obj)
        {
            // Unset elements read Dock.Left from the metadata.
            return (Dock) obj.GetValue(DockProperty);
        }


        public static void SetDock(DependencyObject obj, Dock value)
        {
            // The Dock value is boxed to object for SetAttachedValue; the typed parameter here is
            // what keeps it a Dock.
            SetAttachedValue(obj, DockProperty, value);
        }

        #endregion

        #endregion

        /// <summary>
        /// Takes target and property as object and casts both. A target that is not a
        /// DependencyObject, or a property that is not a DependencyProperty, throws
        /// InvalidCastException, and a null target throws NullReferenceException. The typed Set
        /// wrappers keep the value's type matching the property, since SetValue throws
        /// ArgumentException otherwise.
        /// </summary>
        internal static void SetAttachedValue(object target, object property, object value)
        {
            ((DependencyObject) target).SetValue((DependencyProperty) property, value);
        }

        internal static object GetAttachedValue(object target, object property)
        {
            // Returns the boxed effective value. That is the element's own value if it has one,
            // otherwise one inherited from an ancestor or supplied by the property system,
            // otherwise the metadata default. Callers unbox it, for example GetIntValue turning
            // the boxed 0 of an unset element back into 0.
            return ((DependencyObject) target).GetValue((DependencyProperty) property);
        }
    }
}
