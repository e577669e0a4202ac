namespace CommonRegister.Models.HttpJsons
{
    public partial class ThirdVertifyInfo
    {
        private void DefaultValue()
        {
            code = string.Empty;
            userId = string.Empty;
            fullName = string.Empty;
            identityToken = string.Empty;
        }
    }
}
