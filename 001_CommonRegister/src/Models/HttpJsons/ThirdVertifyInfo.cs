/*
 * Third-party identity details nested as third_verify_info in LogonRequestJson; construction
 * always calls DefaultValue first.
 */
namespace CommonRegister.Models.HttpJsons
{
    public partial class ThirdVertifyInfo
    {
        public string code { get; set; }
        public string userId { get; set; }
        public string fullName { get; set; }
        public string identityToken { get; set; }

        public ThirdVertifyInfo()
        {
            DefaultValue();
        }
    }
}
