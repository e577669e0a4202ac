using System;

namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 命令; runs its action whenever it is invoked, whatever the parameter.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action execute) : base(parameter => execute())
        {
        }
    }
}
