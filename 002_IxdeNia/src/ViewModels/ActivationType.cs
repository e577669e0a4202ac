namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 激活状态; Loading is the default, the state while activating.
    /// </summary>
    public enum ActivationType
    {
        Loading = 0,
        Succes,
        Failed
    }
}
