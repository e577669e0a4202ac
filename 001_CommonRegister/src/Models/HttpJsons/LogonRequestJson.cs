/*
 * Request body for a logon, carrying a password or SMS code, a device list, a license and optional
 * third-party verification; the constructor runs DefaultValue before any field is set.
 */
namespace CommonRegister.Models.HttpJsons
{
    public partial class LogonRequestJson
    {
        public int pid { get; set; }
        public string username { get; set; }
        public string sms_code { get; set; }
        public string password { get; set; }
        public string uuid { get; set; }
        public string[] devices { get; set; }
        public string license_id { get; set; }
        public ThirdVertifyInfo third_verify_info { get; set; }
        public int platform { get; set; }
        public string ip { get; set; }
        public string equipment { get; set; }

        public LogonRequestJson()
        {
            DefaultValue();
        }
    }
}
