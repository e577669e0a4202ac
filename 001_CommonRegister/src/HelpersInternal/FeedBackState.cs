namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// 问题反馈发送状态
    /// </summary>
    public enum FeedBackState
    {
        IsSending,
        SendSuccess,
        SendFailed
    }
}
