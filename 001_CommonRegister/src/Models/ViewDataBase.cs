using CommonRegister.Enums;

namespace CommonRegister.Models
{
    /// <summary>
    /// 页面数据基类：当前操作、结果码与运行状态
    /// </summary>
    public class ViewDataBase : TS.MvvmLight.BindBase
    {
        private EnumCommonRegisterOperateType _currentOperate;
        private int _resultValue;
        private bool _isRunning;
        private bool _isStopping;

        public EnumCommonRegisterOperateType CurrentOperate
        {
            get => _currentOperate;
            set
            {
                _currentOperate = value;
                RaisePropertyChanged(nameof(CurrentOperate));
            }
        }

        public int ResultValue
        {
            get => _resultValue;
            set
            {
                _resultValue = value;
                RaisePropertyChanged(nameof(ResultValue));
                RaisePropertyChanged(nameof(ResultType));
            }
        }

        public EnumResultType ResultType => (EnumResultType)ResultValue;

        public bool IsRunning
        {
            get => _isRunning;
            set
            {
                _isRunning = value;
                RaisePropertyChanged(nameof(IsRunning));
            }
        }

        public bool IsStopping
        {
            get => _isStopping;
            set
            {
                _isStopping = value;
                RaisePropertyChanged(nameof(IsStopping));
            }
        }
    }
}
