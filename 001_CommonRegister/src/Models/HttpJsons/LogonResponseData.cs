/*
 * Logon reply with the session token, contact details and nested auth quota; Password and
 * RegisterPCID use PascalCase, unlike the other fields.
 */
namespace CommonRegister.Models.HttpJsons
{
    public class LogonResponseData
    {
        public string uid { get; set; }
        public ulong login_time { get; set; }
        public string access_token { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public LogonAuthData auth { get; set; }
        public string Password { get; set; }
        public string RegisterPCID { get; set; }
    }
}
