namespace CommonRegister.Helpers
{
    /// <summary>
    /// GA分类
    /// </summary>
    public enum EnumGACollectCategory
    {
        gacollectcommon
    }
}
