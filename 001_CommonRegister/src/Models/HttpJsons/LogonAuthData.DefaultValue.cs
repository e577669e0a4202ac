namespace CommonRegister.Models.HttpJsons
{
    public partial class LogonAuthData
    {
        private void DefaultValue()
        {
            kit_reg_code = string.Empty;
            parent_pid = string.Empty;
        }
    }
}
