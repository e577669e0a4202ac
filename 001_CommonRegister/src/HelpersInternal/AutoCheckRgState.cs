namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// 自动检查注册状态时是否弹出提示
    /// </summary>
    public enum AutoCheckRgState
    {
        None,
        ShowPrompt
    }
}
