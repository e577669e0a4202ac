/*
 * Holds process-wide static settings for a registration UI: product info, culture, logging, theme
 * colours and sizes, image paths, window look, logon headers and a logon-success callback. The
 * static constructor runs Init once. Init loads language strings for the system culture into
 * Application.Current.Resources, reads ProductInfo.ini, merges the Generic.xaml theme, applies
 * colours and sizes from RegConfig.ini and sets browser emulation. Any call to a public method
 * triggers the static constructor first, so values the host passes to InitProductInfo,
 * InitLanguageResource or the Set methods are applied after, and override, what Init loaded from
 * files. The Set methods either replace keyed application resources or store values in static
 * properties.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Xml;
using TS.Base;
using CommonRegister.HelpersInternal;
using CommonRegister.ViewModels;
using CommonRegister.Web;
using CommonRegister.Models;

namespace CommonRegister.Helpers
{
	/// <summary>
	/// 资源辅助类
	/// </summary>
	public class ResourceDictionaryHelper
	{
		/// <summary>
		/// 产品信息
		/// </summary>
		public static ProductInfo ProductInfo { get; private set; } = new ProductInfo();

        /// <summary>
        /// 当前文化
        /// </summary>
        public static CultureInfo CurrentCulture { get; private set; }

        /// <summary>
        /// 静态构造，初始化资源
        /// </summary>
        static ResourceDictionaryHelper()
        {
            // Field initializers such as ProductInfo and _isInit run before this, and Init's
            // _isInit check keeps a second Init call from merging Generic.xaml again.
            Init();
        }

        #region 设置系统产品信息、日志等参数

        /// <summary>
        /// Set to true only as the last step of Init, after all loading has been attempted.
        /// </summary>
        private static bool _isInit = false;

        /// <summary>
        /// 初始化产品信息
        /// </summary>
        /// <param name="info">产品信息</param>
        public static void InitProductInfo(ProductInfo info)
        {
            // Both checks throw a plain Exception. On success the whole object, including any
            // values read from ProductInfo.ini during Init, is replaced.
            if (info == null) { throw new Exception("ProductInfo 不能为空"); }
            if (string.IsNullOrEmpty(info.ProductName)) { throw new Exception("ProductInfo.ProductName 不能为空"); }
            ProductInfo = info;
        }

        /// <summary>
        /// 初始化日志记录器
        /// </summary>
        /// <param name="logger">日志记录器</param>
        public static void InitLogger(ILogBase logger, bool isLogTest = false)
        {
            // The logger and the test flag go to LogHelper, which every WriteLog call in this
            // class writes through.
            LogHelper.InitLogger(logger);
            LogHelper.IsLogTest = isLogTest;
        }

        /// <summary>
        /// 初始化语言资源
        /// </summary>
        /// <param name="culture">语言资源</param>
        public static void InitLanguageResource(CultureInfo culture)
        {
            // CultureInfo does not overload ==, so this compares references. A different instance
            // for the same culture still reloads. The first call from Init passes here because
            // CurrentCulture starts as null.
            if (culture == CurrentCulture) { return; }
            try
            {
                // The culture is stored before loading because both loaders read it through
                // GetCurrentLangugeFlag. If loading then fails, the new culture stays set, and a
                // repeat call with the same instance returns at the check above without retrying.
                CurrentCulture = culture;
                WriteLog($"InitLanguageResource({culture}) Start");
                //加载XML语言资源
                LoadXmlLanguageResource();
                //加载XAML语言资源
                LoadXamlLanguageResource();
            }
            catch (Exception ex)
            {
                // Only the message is logged. Strings loaded before the failure remain in the
                // application resources.
                WriteLog($"InitLanguageResource Error:{ex.Message}");
            }
        }

        /// <summary>
        /// 加载XML语言资源到Resources
        /// 日期：2016-11-30
        /// </summary>
        private static void LoadXmlLanguageResource()
        {
        	// The embedded resource name is built from the flag. For example, zh-CN gives
        	// "...CommonRegister.Chinese.xml" and fr-FR gives "...CommonRegister.fr.xml".
        	var assembly  = Assembly.GetExecutingAssembly();         
            Stream stream = assembly.GetManifestResourceStream($"CommonRegister.BaseModule.Content.Language.CommonRegister.{GetCurrentLangugeFlag()}.xml");
            if (stream == null)
            {
                // When no file matches the flag, the English file is used instead. This also
                // covers the "en-US" flag returned for a null culture.
                stream = assembly.GetManifestResourceStream("CommonRegister.BaseModule.Content.Language.CommonRegister.en.xml");
            }
            if (stream == null) { return; }
            // Without a running WPF Application there is no resource dictionary to fill, so
            // nothing is loaded.
            if (Application.Current == null) { return; }
            XmlReader xTextReader = XmlReader.Create(stream);
            try
            {
                // Scans the whole document for "data" elements, using the name attribute as the
                // resource key and the trimmed element text as the value. Keys from an earlier
                // language that are missing from this file keep their old text.
                while (xTextReader.Read())
                {
                    if (XmlNodeType.Element == xTextReader.NodeType && xTextReader.Name.Equals("data"))
                    {
                        String name = xTextReader.GetAttribute("name");
                        // ReadElementString moves the reader past the element. An element with
                        // child elements makes it throw, which ends the scan in the catch below.
                        String value = xTextReader.ReadElementString().Trim();
                        // Adds new keys and overwrites existing ones, so switching language
                        // replaces strings already loaded.
                        if (!Application.Current.Resources.Contains(name))
                        {
                            Application.Current.Resources.Add(name, value);
                        }
                        else
                        {
                            Application.Current.Resources[name] = value;
                        }
                    }
                }
                return;
            }
            catch (Exception)
            {
                // Any XML error ends loading silently, and entries read before the error stay in
                // place.
                return;
            }
            finally
            {
                // The reader is disposed on every exit path, including the early return from the
                // catch.
                if (xTextReader != null)
                {
                    xTextReader.Dispose();
                    xTextReader = null;
                }
            }
        }

        /// <summary>
        /// 加载XAML语言资源到Resources
        /// 日期：2016-11-30
        /// </summary>
        private static void LoadXamlLanguageResource()
        {
            // Unlike the XML loader there is no English fallback here. A missing Xaml.{flag}.xaml
            // makes the Source assignment throw into the catch in InitLanguageResource.
            ResourceDictionary dic = new ResourceDictionary();
            Uri uri = new Uri($"BaseModule/Content/Language/Xaml.{GetCurrentLangugeFlag()}.xaml", UriKind.Relative);
            // Assigning Source loads the dictionary at once, resolving the relative URI against
            // the application.
            dic.Source = uri;
            IDictionaryEnumerator e = dic.GetEnumerator();
            while (e.MoveNext())
            {
                Object obj = e.Current;
                try
                {
                    // Each entry is stored as its ToString text whatever its type. An entry with a
                    // null value throws and is skipped by the empty catch.
                    if (obj is DictionaryEntry)
                    {
                        DictionaryEntry d = (DictionaryEntry)obj;
                        String key = d.Key.ToString();
                        String value = d.Value.ToString();
                        if (!Application.Current.Resources.Contains(key))
                        {
                            Application.Current.Resources.Add(key, value);
                        }
                        else
                        {
                            Application.Current.Resources[key] = value;
                        }
                    }
                }
                catch { }
            }
        }

		/// <summary>
		/// 获取当前语言版本
		/// </summary>
		/// <returns></returns>
        internal static string GetCurrentLangugeFlag()
        {
            // A null culture yields "en-US", a full culture name, unlike the two-letter or
            // "Chinese" flags below.
            if (CurrentCulture == null) { return "en-US"; }
            string tag = string.Empty;
            // Two reference cultures are built on every call. A culture counts as Chinese only if
            // its Windows three-letter language name equals one of theirs. Other zh cultures fall
            // through and give "zh".
            var zh = new CultureInfo("zh-cn");//简体中文
            var chinese = new CultureInfo("zh-Chinese");//中文-繁体中文
            if (CurrentCulture.ThreeLetterWindowsLanguageName == zh.ThreeLetterWindowsLanguageName)
            {
                tag = "Chinese";
            }
            else if (CurrentCulture.ThreeLetterWindowsLanguageName == chinese.ThreeLetterWindowsLanguageName)
            {
                tag = "Chinese";
            }
            else
            {
                tag = CurrentCulture.TwoLetterISOLanguageName;
                //注意此结果，en为 English，ar为 Arabel，ru为 Russian。
            }
            return tag;
        }

        /// <summary>
        /// 获取当前文化名称
        /// </summary>
        /// <returns></returns>
        internal static string GetCurrentCultureName()
        {
            // Examples: null gives "en-us", zh-CN keeps its full name and gives "zh-cn", and de-DE
            // gives "de". The result is always lowercased.
            string lang = "en-US";
            if (CurrentCulture != null)
            {
                //CultureInfo.Name : en-US 
                if (CurrentCulture.TwoLetterISOLanguageName.Equals("zh", StringComparison.InvariantCultureIgnoreCase))
                {
                    lang = CurrentCulture.Name;
                }
                else
                {
                    lang = CurrentCulture.TwoLetterISOLanguageName;
                }
            }
            return lang.ToLower();
        }

        /// <summary>
        /// 当前的语言是否为阿拉伯语
        /// </summary>
        internal static bool IsArabel
        {
            get
            {
                // True only when the flag is "ar", for example for ar-SA. A null culture gives
                // false, and GetCurrentLangugeFlag would return "en-US" for it anyway.
                return CurrentCulture != null && GetCurrentLangugeFlag() == "ar";
            }
        }
        #endregion


        #region 设置颜色

        /// <summary>
        /// Returns the default when the colour is blank or does not parse. For example, "red" and
        /// "#336699" parse, while "#zz" throws and falls back. The default string itself is not
        /// guarded and must be valid.
        /// </summary>
        private static SolidColorBrush GetColorBrush(BrushConverter converter, string color, string colorDefault = "#000000")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(color)) { color = colorDefault; }
                return (SolidColorBrush)converter.ConvertFromString(color);
            }
            catch
            {
                return (SolidColorBrush)converter.ConvertFromString(colorDefault);
            }
        }

        /// <summary>
        /// Order matters. Language strings load first, then product info, then the Generic.xaml
        /// theme, then design values. Those values are written to the top-level resources, which
        /// WPF looks up before merged dictionaries, so they override same-named keys in the theme.
        /// </summary>
        internal static void Init()
        {
            if (_isInit) { return; }
            InitLanguageResource(CultureInfo.CurrentCulture);
            try
            {
                // Found under the AppDomain base directory, while RegConfig.ini is found next to
                // the entry assembly, and these folders can differ.
                string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "ProductInfo.ini");
                if (File.Exists(configFile))
                {
                    // The .ini file's content is parsed as JSON.
                    string json = File.ReadAllText(configFile);
                    ProductInfo = ConvertHelper.DeserializeObject<ProductInfo>(json);
                    // A missing ProductName is filled from Product so later code has a name.
                    if (string.IsNullOrEmpty(ProductInfo.ProductName)) { ProductInfo.ProductName = ProductInfo.Product; }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("读取 ProductInfo.ini 异常：" + ex.Message);
            }
            try
            {
                // A pack URI into the CommonRegister assembly. It is added as a merged dictionary
                // once, guarded by _isInit.
                var uri = new Uri("/CommonRegister;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute);
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = uri });
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("CommonRegister.ResourceDictionaryHelper.Init Exception" + ex.Message);
            }

            DesignColorOrFont();
            ExtendedWebBrowser.SetBrowserEmulation();
            _isInit = true;
        }

        /// <summary>
        /// Reads optional design values from RegConfig.ini and writes colours, sizes, the
        /// device-limit flag and the icon path. Every failure is logged or swallowed, so Init
        /// always continues.
        /// </summary>
        private static void DesignColorOrFont()
        {
            try
            {
                RegisterData designData = null;
                try
                {
                    // Taken from the entry assembly's folder. If there is no entry assembly or the
                    // read fails, the inner catch leaves designData null.
                    string configFile = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "RegConfig.ini");
                    if (File.Exists(configFile))
                    {
                        using (FileStream fileStream = new FileStream(configFile, FileMode.Open, FileAccess.Read))
                        {
                            using (StreamReader sr = new StreamReader(fileStream))
                            {
                                string json = sr.ReadToEnd();
                                // An empty file leaves designData null, just like a missing one.
                                if (!string.IsNullOrEmpty(json))
                                {
                                    //需要下载注册对话框进行设计的话，可以直接改这个序列化的文件内容来更改UI界面
                                    designData = ConvertHelper.DeserializeObject<RegisterData>(json);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // Missing, empty or unreadable files all lead to a fresh RegisterData, whose
                // values then go through the same defaults below.
                if (designData == null) { designData = new RegisterData(); }
                try
                {
                    BrushConverter converter = new BrushConverter();
                    double btnFontsize = 0;
                    double titleHeightPx = 0;
                    // The sizes are read with the invariant culture, so "14.5" reads the same under
                    // every system culture. A size that does not parse falls back to 14, a title
                    // height to 28.
                    if (!double.TryParse(designData.TextFontSize, NumberStyles.Float, CultureInfo.InvariantCulture, out btnFontsize))
                    {
                        btnFontsize = 14;
                    }
                    if (!double.TryParse(designData.TitleHeightPx, NumberStyles.Float, CultureInfo.InvariantCulture, out titleHeightPx))
                    {
                        titleHeightPx = 28;
                    }
                    // These keys are the ones the public Set methods later replace through
                    // ChangeResource. SetFocusBorderBrush, for example, targets "ButtonBrush".
                    SetResource("ButtonBrush", GetColorBrush(converter, designData.ButtonBackColor, "#d11313"));
                    SetResource("TextForeground", GetColorBrush(converter, designData.TextForeColor, "#000000"));
                    SetResource("TitleBrush", GetColorBrush(converter, designData.TitleBackColor, "#eaeaeb"));
                    SetResource("BuyButtonBrush", GetColorBrush(converter, designData.BuyButtonBackColor, "#65B30B"));
                    SetResource("LinkForeground", GetColorBrush(converter, designData.LinkForeColor, "#d11313"));
                    // Title height and font size are stored as double values, not strings.
                    SetResource("TitleHeight", titleHeightPx);
                    SetResource("FontSize", btnFontsize);
                    SetResource("CheckBoxAndAddImageBrush", GetColorBrush(converter, designData.CheckBoxAndAddImageColor, "#d11313"));
                    // A null colour is passed, so ErrorBrush is always red here. Only
                    // SetErrorBrush changes it.
                    SetResource("ErrorBrush", GetColorBrush(converter, null, "#ff0000"));
                    // Overwritten on every Init from the file or the RegisterData default.
                    // SetIsShowDeviceLimit runs later and wins.
                    IsShowDeviceLimit = designData.IsShowDeviceLimit;
                    // A blank IconPath leaves the existing value in place.
                    if (!string.IsNullOrWhiteSpace(designData.IconPath))
                    {
                        IconPath = designData.IconPath;
                    }
                }
                catch (Exception ex)
                {
                    // The inner catch covers brush and resource errors. The outer catch below
                    // covers anything else.
                    WriteLog("CommonRegister.ResourceDictionaryHelper.DesignColorOrFont" + ex.Message);
                }
            }
            catch (Exception ex)
            {
                WriteLog("CommonRegister.ResourceDictionaryHelper.DesignColorOrFont" + ex.Message);
            }
        }

        /// <summary>
        /// The indexer adds or replaces the key. Failures, such as no running Application, are
        /// swallowed.
        /// </summary>
        private static void SetResource(string resourceKey, object resourceValue)
        {
            try
            {
                Application.Current.Resources[resourceKey] = resourceValue;
            }
            catch { }
        }

        /// <summary>
        /// Every log line from this class carries this prefix.
        /// </summary>
        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("CommonRegister.ResourceDictionaryHelper: " + log);
        }

        /// <summary>
        /// Unlike SetResource this has no try, so a missing Application or another error propagates
        /// to the caller of the public Set method. The key is removed and set again inside
        /// BeginInit/EndInit.
        /// </summary>
        private static void ChangeResource(string resourceName, object resourceValue)
        {
            ResourceDictionary resource = Application.Current.Resources;
            resource.BeginInit();
            if (resource.Contains(resourceName))
            {
                resource.Remove(resourceName);
            }
            resource[resourceName] = resourceValue;
            resource.EndInit();
        }
        #endregion

        #region 设计都能更改的参数
        //设计时可以改的参数：
        //1，图片、图标
        //2，颜色、标题大小
        //3，2张标准错误图片 
        //4，FontFamily

        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        internal static bool IsShowDeviceLimit { get; private set; }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetIsShowDeviceLimit(bool value) { IsShowDeviceLimit = value; }

        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetCheckBoxAndAddImageColor(Brush value) { ChangeResource("CheckBoxAndAddImageBrush", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetRegisterButtonStyle(Style value) { ChangeResource("RegisterBtnStyle", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetBuyButtonStyle(Style value) { ChangeResource("BuyBtnStyle", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetBuyButtonBrush(Brush value) { ChangeResource("BuyButtonBrush", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetBorderButtonStyle(Style value) { ChangeResource("CloseBtnStyle", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetMsgBoxStyle(Style value) { ChangeResource("MsgBoxStyle", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetErrorBrush(Brush value) { ChangeResource("ErrorBrush", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetFocusBorderBrush(Brush value) { ChangeResource("ButtonBrush", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetLinkBrush(Brush value) { ChangeResource("LinkForeground", value); }         
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetTextBrush(Brush value) { ChangeResource("TextForeground", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetTitleBackgroundBrush(Brush value) { ChangeResource("TitleBrush", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetFontSize(double value) { ChangeResource("FontSize", value); }
        /// <summary>
        /// 客户端导入更改参数接口
        /// </summary>
        /// <param name="value"></param>
        public static void SetTitleHeight(double value) { ChangeResource("TitleHeight", value); }

        /// <summary>
        /// 注册图标路径
        /// </summary>
        internal static string IconPath { get; private set; }
        /// <summary>
        /// 注册图标路径
        /// </summary>
        /// <param name="imagePath"></param>
        public static void SetIconPath(string imagePath) { IconPath = imagePath; }
        /// <summary>
        /// 错误操作图标路径
        /// </summary>
        internal static string ErrorImagePath { get; private set; }
        /// <summary>
        /// 错误操作图标路径
        /// </summary>
        /// <param name="imagePath"></param>
        public static void SetErrorImagePath(string imagePath) { ErrorImagePath = imagePath; }
        /// <summary>
        /// 错误操作图标路径
        /// </summary>
        internal static string SmallErrorImagePath { get; private set; }
        /// <summary>
        /// 错误操作图标路径
        /// </summary>
        /// <param name="imagePath"></param>
        public static void SetSmallErrorImagePath(string imagePath) { SmallErrorImagePath = imagePath; }
        /// <summary>
        /// 成功操作图标路径
        /// </summary>
        internal static string SuccessImagePath { get; private set; }
        /// <summary>
        /// 成功操作图标路径
        /// </summary>
        /// <param name="imagePath"></param>
        public static void SetSuccessImagePath(string imagePath) { SuccessImagePath = imagePath; }

        /// <summary>
        /// 窗体圆角
        /// </summary>
        internal static CornerRadius WindowCorner { get; private set; } = new CornerRadius(10);
        /// <summary>
        /// 窗体圆角
        /// </summary>
        /// <param name="corner"></param>
        public static void SetWindowCorner(CornerRadius corner) { WindowCorner = corner; }
        /// <summary>
        /// 窗体阴影
        /// </summary>
        internal static Effect WindowShadow { get; private set; }
        /// <summary>
        /// 窗体阴影
        /// </summary>
        /// <param name="effect"></param>
        public static void SetWindowShadow(Effect effect) { WindowShadow = effect; }
        /// <summary>
        /// 窗体边框
        /// </summary>
        internal static Brush WindowBorderBrush { get; private set; } = new SolidColorBrush(Color.FromRgb(238, 238, 238));
        /// <summary>
        /// 窗体边框
        /// </summary>
        /// <param name="brush"></param>
        public static void SetWindowBorderBrush(Brush brush) { WindowBorderBrush = brush; }

        #endregion

        #region logon之前的

        /// <summary>
        /// 登录窗体标题
        /// </summary>
        internal static object LogonBanner { get; private set; }
        /// <summary>
        /// 登录窗体标题
        /// </summary>
        /// <param name="banner"></param>
        public static void SetLogonBanner(object banner)
        {
            // Stored as object with no check, so it can be text or UI content. It is only read
            // elsewhere.
            LogonBanner = banner;
        }

        #endregion

        #region logon之后的

        /// <summary>
        /// 未登录显示窗体标题
        /// </summary>
        internal static object NoLogonHeader { get; private set; }
        /// <summary>
        /// 未登录显示窗体标题
        /// </summary>
        /// <param name="obj"></param>
        public static void SetNoLogonHeader(object obj)
        {
            // Same as LogonBanner: stored unchecked for the not-logged-on header.
            NoLogonHeader = obj;
        }
        /// <summary>
        /// 登录成功显示窗体标题
        /// </summary>
        internal static object LogonHeader { get; private set; }
        /// <summary>
        /// 登录成功显示窗体标题
        /// </summary>
        /// <param name="obj"></param>
        public static void SetLogonHeader(object obj)
        {
            // Stored unchecked for the header shown after a successful logon.
            LogonHeader = obj;
        }

        /// <summary>
        /// 窗体字体
        /// </summary>
        protected static FontFamily _fontFamily;
        /// <summary>
        /// 窗体字体
        /// </summary>
        /// <param name="obj"></param>
        public static void SetFontFamily(FontFamily obj)
        {
            // Null is accepted and means windows keep their own font, as SetFontFamilyForWindow
            // shows.
            _fontFamily = obj;
        }
        /// <summary>
        /// 窗体字体
        /// </summary>
        /// <param name="win"></param>
        internal static void SetFontFamilyForWindow(Window win)
        {
            // Applied only when a font was set. Otherwise the window's FontFamily is left
            // unchanged.
            if (_fontFamily != null) { win.FontFamily = _fontFamily; }
        }

        /// <summary>
        /// 设置登录成功之后 是否显示注册窗体
        /// </summary>
        /// <param name="isShowDefaultView"></param>
        /// <param name="logonSuccessAction"></param>
        public static void SetLogonSuccess(bool isShowDefaultView, Action logonSuccessAction)
        {
            // The flag defaults to true until this is called.
            IsShowDefaultViewAtLogonSuccess = isShowDefaultView;
            // The action may be null and is only stored here.
            LogonSuccessAction = logonSuccessAction;
        }

        /// <summary>
        /// 登录成功之后使否显示窗体
        /// </summary>
        public static bool IsShowDefaultViewAtLogonSuccess { get; protected set; } = true;

        /// <summary>
        /// 登录成功 的时候的 委托
        /// </summary>
        public static Action LogonSuccessAction { get; protected set; }

        #endregion
    }
}
