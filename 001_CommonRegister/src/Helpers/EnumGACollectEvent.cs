namespace CommonRegister.Helpers
{
    /// <summary>
    /// GA事件
    /// </summary>
    public enum EnumGACollectEvent
    {
        achievementpage
    }
}
