using System.ComponentModel;

namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 视图模型基类
    /// </summary>
    public class ContextBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// May be called from worker threads: WPF bindings take a property change from any thread
        /// and update the view on its own thread.
        /// </summary>
        /// <param name="propertyName"></param>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
