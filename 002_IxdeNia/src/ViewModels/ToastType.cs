namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 提示类型; None is the default, no toast shown.
    /// </summary>
    public enum ToastType
    {
        None = 0,
        Loading,
        Refresh,
        Networkerror,
        InternetError,
        PayDelayFeedBack,
        OrderFailedFeedBack,
        Activation
    }
}
