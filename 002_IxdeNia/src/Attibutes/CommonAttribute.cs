/*
 * Declares WPF attached properties that any element can carry, so styles and control templates can
 * read corner radii, an image, text, hint text or visibility flags from the element they decorate.
 * Each property is registered once in the static constructor and reached through a static Get/Set
 * pair that wraps GetValue and SetValue. Every registration uses the Inherits option, so a value
 * set on a container flows down to its descendants in the element tree unless a descendant sets
 * its own.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace IxdeNia.Attibutes
{
    /// <summary>
    /// Derives from DependencyObject only to serve as the owner type of the registrations; it holds
    /// no instance state, and all access goes through its static members.
    /// </summary>
    public class CommonAttribute : DependencyObject
    {
        //多个属性
        public static readonly DependencyProperty CornerRadiusProperty;
        /// <summary>
        /// These readonly fields are assigned in the static constructor, which the runtime runs
        /// before any static member of this class is used, so no getter or setter sees a null
        /// property key.
        /// </summary>
        public static readonly DependencyProperty SourceProperty;
        public static readonly DependencyProperty VisibilityProperty;

        // Corner Radius 
        public static readonly DependencyProperty TextboBoxCornerRadiusProperty;
        public static readonly DependencyProperty TextContentProperty;
        public static readonly DependencyProperty TextContentHintProperty;

        //图片 两个状态时 用 
        public static readonly DependencyProperty VisibilityBoolProperty;

        //按钮 corner
        public static readonly DependencyProperty BtnCornerRadiusProperty;
        //comboBox border corner
        public static readonly DependencyProperty CornerComboRadiusProperty;

        /// <summary>
        /// The attribute limits where a XAML designer offers this property to FrameworkElement and
        /// its subclasses; it does not stop code from calling the setter on other
        /// DependencyObjects. XAML finds each pair by the Get/Set prefix plus the registered name,
        /// so renaming one side without the other breaks markup that uses it.
        /// </summary>
        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static CornerRadius GetCornerRadius(DependencyObject obj)
        {
            // An element with no value set returns the metadata default, a CornerRadius with all
            // four corners zero, so this unboxing cast does not fail on an untouched element.
            return (CornerRadius)obj.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(CornerRadiusProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static ImageSource GetSource(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(SourceProperty);
        }

        public static void SetSource(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(SourceProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static Visibility GetVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(VisibilityProperty);
        }

        public static void SetVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(VisibilityProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static CornerRadius GetTextboBoxCornerRadius(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(TextboBoxCornerRadiusProperty);
        }

        public static void SetTextboBoxCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(TextboBoxCornerRadiusProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static string GetTextContent(DependencyObject obj)
        {
            // The registered default is null, so this returns null wherever neither the element
            // nor any ancestor set the text; callers must allow for that.
            return (String)obj.GetValue(TextContentProperty);
        }

        public static void SetTextContent(DependencyObject obj, string value)
        {
            obj.SetValue(TextContentProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static string GetTextContentHint(DependencyObject obj)
        {
            return (String)obj.GetValue(TextContentHintProperty);
        }

        public static void SetTextContentHint(DependencyObject obj, string value)
        {
            obj.SetValue(TextContentHintProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static bool GetVisibilityBool(DependencyObject obj)
        {
            // Defaults to false, so an element with no value set on itself or any ancestor reads
            // false.
            return (bool)obj.GetValue(VisibilityBoolProperty);
        }

        public static void SetVisibilityBool(DependencyObject obj, bool value)
        {
            obj.SetValue(VisibilityBoolProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static CornerRadius GetBtnCornerRadius(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(BtnCornerRadiusProperty);
        }

        public static void SetBtnCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(BtnCornerRadiusProperty, value);
        }


        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static CornerRadius GetCornerComboRadius(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(CornerComboRadiusProperty);
        }

        public static void SetCornerComboRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(CornerComboRadiusProperty, value);
        }

        //圆角属性
        static CommonAttribute()
        {
            // AffectsRender makes a change redraw the element. Because of Inherits, setting a
            // radius of 5 on a Grid gives 5 to every child inside it that reads this property and
            // has no value of its own.
            CornerRadiusProperty = DependencyProperty.RegisterAttached(
                  "CornerRadius", typeof(CornerRadius), typeof(CommonAttribute), new FrameworkPropertyMetadata(default(CornerRadius), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            TextContentProperty = DependencyProperty.RegisterAttached(
                "TextContent", typeof(String), typeof(CommonAttribute), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
            TextContentHintProperty = DependencyProperty.RegisterAttached(
                "TextContentHint", typeof(String), typeof(CommonAttribute), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

            SourceProperty = DependencyProperty.RegisterAttached(
                  "Source", typeof(ImageSource), typeof(CommonAttribute), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));


            // Registered under the name Visibility but owned by this class, so it is a separate
            // property from UIElement.Visibility; setting it does not hide anything unless a style
            // or template reads it. The default is Visible.
            VisibilityProperty = DependencyProperty.RegisterAttached(
                  "Visibility", typeof(Visibility), typeof(CommonAttribute), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));



            TextboBoxCornerRadiusProperty = DependencyProperty.RegisterAttached(
              "TextboBoxCornerRadius", typeof(CornerRadius), typeof(CommonAttribute), new FrameworkPropertyMetadata(default(CornerRadius), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));




                VisibilityBoolProperty = DependencyProperty.RegisterAttached(
        "VisibilityBool", typeof(bool), typeof(CommonAttribute), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));


            BtnCornerRadiusProperty = DependencyProperty.RegisterAttached(
"BtnCornerRadius", typeof(CornerRadius), typeof(CommonAttribute), new FrameworkPropertyMetadata(default(CornerRadius), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));


            // No registration here reads another, so their order inside the static constructor
            // does not matter. A new property needs its field, a registration here, and a Get/Set
            // pair matching the registered name.
            CornerComboRadiusProperty = DependencyProperty.RegisterAttached(
          "CornerComboRadius", typeof(CornerRadius), typeof(CommonAttribute), new FrameworkPropertyMetadata(default(CornerRadius), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
        }
    }
}
