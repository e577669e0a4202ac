namespace CommonRegister.Models
{
    /// <summary>
    /// RegConfig.ini 中的界面设计数据
    /// </summary>
    public class RegisterData
    {
        public string TextFontSize { get; set; }
        public string TitleHeightPx { get; set; }
        public string ButtonBackColor { get; set; }
        public string TextForeColor { get; set; }
        public string TitleBackColor { get; set; }
        public string BuyButtonBackColor { get; set; }
        public string LinkForeColor { get; set; }
        public string CheckBoxAndAddImageColor { get; set; }
        public bool IsShowDeviceLimit { get; set; }
        public string IconPath { get; set; }
    }
}
