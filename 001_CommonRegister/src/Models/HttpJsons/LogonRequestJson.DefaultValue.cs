namespace CommonRegister.Models.HttpJsons
{
    public partial class LogonRequestJson
    {
        private void DefaultValue()
        {
            sms_code = string.Empty;
            license_id = string.Empty;
            devices = new string[0];
            third_verify_info = new ThirdVertifyInfo();
            platform = 1;
            ip = string.Empty;
            equipment = string.Empty;
        }
    }
}
