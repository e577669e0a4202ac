namespace CommonRegister.ViewModels
{
    /// <summary>
    /// GA动作
    /// </summary>
    public enum EnumGAAction
    {
        ViewSources,
        ViewSourcesExit,
        ClickToCheck,
        ClickBuyProduct,
        InputViewSources,
        Click,
        LogonSucceed,
        EnterRegister
    }
}
