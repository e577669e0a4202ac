using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 线程安全集合. Worker tasks fill it; every change runs on the UI thread, so the view that
    /// binds it gets its change notices there. Without a WPF application the change runs on the
    /// caller's thread.
    /// </summary>
    public class ThreadSafeCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Adds the items in one pass on the UI thread.
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(IEnumerable<T> items)
        {
            // Copied first, so a list the caller changes later does not matter.
            var list = items.ToList();
            OnUiThread(() =>
            {
                foreach (var item in list)
                    base.InsertItem(Count, item);
            });
        }

        protected override void InsertItem(int index, T item)
        {
            OnUiThread(() => base.InsertItem(Math.Min(index, Count), item));
        }

        protected override void SetItem(int index, T item)
        {
            OnUiThread(() => base.SetItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            OnUiThread(() => base.RemoveItem(index));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            OnUiThread(() => base.MoveItem(oldIndex, newIndex));
        }

        protected override void ClearItems()
        {
            OnUiThread(() => base.ClearItems());
        }

        private static void OnUiThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }
    }
}
