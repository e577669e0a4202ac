/*
 * Provides static WPF helpers: a resource lookup by key, a depth-first search of the visual tree
 * for a descendant of an exact type and optional name, a recursive flow-direction setter, and
 * clips to a circle or rounded rectangle. The clips are sized from the element's actual size when
 * called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CommonRegister.HelpersInternal
{
    internal static class ViewHelper
    {
        public static string GetResource(string key)
        {
            return (Application.Current).TryFindResource(key).ToString();
        }

        /// <summary>
        /// 根据给定条件获取其子级的( 可视化树上第一个符合条件的子元素 )
        /// </summary>
        internal static T GetChildElement<T>(DependencyObject parent, string childName ="")
            where T : FrameworkElement
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject dpObj = VisualTreeHelper.GetChild(parent, i);
                // The match uses the exact type, so subclasses of T are skipped. An empty
                // childName matches any name.
                if (dpObj.GetType() == typeof(T) && (((FrameworkElement)dpObj).Name == childName || childName == ""))
                {
                    return dpObj as T;
                }
                // Each child's subtree is searched before its later siblings, so the first match
                // in depth-first order wins.
                T childElement = GetChildElement<T>(dpObj,childName);
                if (childElement != null)
                    return childElement;
            }
            return null;
        }

        /// <summary>
        /// 设置流向
        /// </summary>
        internal static void SetFlowDirection(this DependencyObject parent, FlowDirection value)
        {
            FrameworkElement parentFrameWorkElement = parent as FrameworkElement;
            if (parentFrameWorkElement != null)
            {
                parentFrameWorkElement.FlowDirection = value;
            }

            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                // Nodes that are not FrameworkElements are still walked, so elements below them
                // are reached.
                SetFlowDirection(VisualTreeHelper.GetChild(parent,i),value);
            }
        }

        /// <summary>
        /// 截取圆
        /// </summary>
        internal static void ClipCircle(FrameworkElement fe)
        {
            // ActualWidth and ActualHeight are zero before layout. For a 100x60 element, the
            // ellipse is centred at (50,30) with radii 50 and 30.
            double x = fe.ActualWidth / 2;
            double y = fe.ActualHeight / 2;
            fe.Clip = new EllipseGeometry(new Point(x, y), x, y);
        }

        /// <summary>
        /// 截取圆角
        /// </summary>
        internal static void ClipCornerRadius(FrameworkElement grid, double radiusX)
        {
            if (grid != null)
            {
                if (radiusX < 0)
                {
                    radiusX = 0;
                }
                // radiusX is halved for both corner radii, so 20 gives rounded corners of radius
                // 10. A negative input was clamped to 0 above, giving square corners.
                grid.Clip = new RectangleGeometry(new Rect(0, 0, grid.ActualWidth, grid.ActualHeight), radiusX / 2, radiusX / 2);
            }
        }
    }

}
