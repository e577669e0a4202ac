/*
 * Places an order for a combo through the "com-web/payOrder" endpoint as soon as an instance is
 * created. The outcome is exposed through a success flag and through static status, message and
 * cart fields. GetInstance calls the private constructor, which runs InitServer. InitServer either
 * reuses the parameters kept in AidedBase.OldParamenter or builds new ones from the combo, phone,
 * code and discount, stores them there, posts them and parses the JSON reply. InitServer resets
 * the static fields at its start, so after GetInstance returns they describe only the latest
 * purchase.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;

namespace IxdeNia.Services {

    public class BuyProductcComboServer {
        /// <summary>
        /// 服务器
        /// </summary>
        readonly string address;

        /// <summary>
        /// 参数字典
        /// </summary>
        Dictionary<string, string> _paramenter;

        /// <summary>
        /// 购买状态
        /// </summary>
        public bool _isBuyComboSuccess { get; set; }

        /// <summary>
        /// 服务器状态码
        /// </summary>
        public static string _serverStatusCode { get; set; } = "";
        /// <summary>
        /// 消息
        /// </summary>
        public static string _massage { get; set; } = "";

        /// <summary>
        /// 购物车
        /// </summary>
        public static ShoppingCart _shoppingCart = new ShoppingCart();

        #region 获取实例
        /// <summary>
        /// Each call sends a new purchase request. Passing isflush as false asks to resend the
        /// previously stored parameters instead of building new ones.
        /// </summary>
        public static BuyProductcComboServer GetInstance(Combo combo, string phone, string verify = "", string discount = "", bool isflush = true) {
            return new BuyProductcComboServer(combo, phone, verify, discount, isflush);
        }
        #endregion

        #region 私有构造

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="combo"></param>
        /// <param name="verify"></param>
        /// <param name="discount"></param>
        private BuyProductcComboServer(Combo combo, string phone, string verify, string discount, bool isflush) {
            address = "com-web/payOrder";
            _paramenter = new Dictionary<string, string>();
            InitServer(combo, phone, verify, discount, isflush);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="combo">套餐信息</param>
        /// <param name="phone">手机号</param>
        /// <param name="verify">验证码</param>
        /// <param name="discount">打折</param>
        private void InitServer(Combo combo, string phone, string verify = "", string discount = "", bool isflush = true) {
            _isBuyComboSuccess = false;
            _serverStatusCode = "";
            _massage = "";
            _shoppingCart = new ShoppingCart();

            try {
                var http = new HttpHelperBase();
                // Stored parameters are reused only when they hold more than one entry and isflush
                // is false. For example, with a single stored entry a fresh set is built even when
                // isflush is false.
                if (AidedBase.OldParamenter.Count() > 1 && !isflush) {
                    AidedBase.LogProt?.Info("使用历史参数");

                    //历史 - 沿用上次参数
                    _paramenter = AidedBase.OldParamenter;
                    // The reused request goes out without the previous verification code.
                    if (_paramenter.ContainsKey("confirmCode")) {
                        _paramenter.Remove("confirmCode");
                    }
                } else {
                    AidedBase.LogProt?.Info("组合购买");

                    // The dictionary is new for each instance, so these Add calls cannot hit
                    // duplicate keys.
                    _paramenter.Add("itemsFrom", combo.Cart.ToString());
                    _paramenter.Add("siteId", combo.SiteId.ToString());
                    // The key carries the combo id with a quantity of one; for example, Id 42
                    // gives "items[42]" = "1".
                    _paramenter.Add("items[" + combo.Id.ToString() + "]", "1");
                    _paramenter.Add("url_region", combo.Currency);
                    _paramenter.Add("carType", combo.Language.ToString());
                    _paramenter.Add("reqFrom", "fast-browse");
                    _paramenter.Add("payMethod", "online");
                    _paramenter.Add("uid", phone);
                    // Because verify defaults to "", confirmCode is always sent, possibly empty.
                    _paramenter.Add("confirmCode", verify);

                    if (!string.IsNullOrEmpty(discount)) {
                        _paramenter.Add("discountCode", discount);
                    }

                    //推广渠道
                    string channel = GetAdvertisChannel();
                    // A non-empty channel adds three entries together: channel, reuse and
                    // embedded.
                    if (!string.IsNullOrEmpty(channel)) {
                        _paramenter.Add("channel", channel);
                        _paramenter.Add("reuse", "true");
                        _paramenter.Add("embedded", "true");
                    }
                }

                //备份参数
                AidedBase.OldParamenter = _paramenter;

                //获取领取后的httpsAPI
                string url = AidedBase.GetHttpUrlStitchCommon(address);

                //参数
                string parameter = AidedBase.GetHttpPatamenter(_paramenter);

                //购买API
                string buyInfo = http.GetBuyInformation(url, parameter);

                // An empty reply is treated as no response and reported with status "-1".
                if (string.IsNullOrEmpty(buyInfo)) {
                    _isBuyComboSuccess = false;
                    _massage = "服务器无响应";
                    _serverStatusCode = "-1";
                    return;
                }//end if

                // The literal reply "WrongCode" is matched as plain text before any JSON key is
                // read, and it also reports "-1".
                if (buyInfo == "WrongCode") {
                    _isBuyComboSuccess = false;
                    _massage = "验证码错误";
                    _serverStatusCode = "-1";
                    GAHelpers.GAPaySubmitFailedReason("验证码错误");
                    return;
                }//end if

                string statusCode = AidedBase.ReadJsonObjectKey(buyInfo, "code");
                _serverStatusCode = statusCode;
                // Success requires the code to be exactly "0". A missing code yields an empty
                // string, which counts as failure and is reported separately below.
                _isBuyComboSuccess = statusCode == "0";

                if (string.IsNullOrEmpty(statusCode)) {
                    GAHelpers.GAPaySubmitFailedReason("empty code");
                }//end if

                if (_isBuyComboSuccess) {
                    string cart = AidedBase.ReadJsonObjectKey(buyInfo, "data");
                    // When data is empty, the cart stays the empty ShoppingCart created at reset.
                    // The logged message is still empty at this point.
                    if (cart != "") {
                        _shoppingCart = JsonConvert.DeserializeObject<ShoppingCart>(cart);
                    } else {
                        AidedBase.LogProt?.Info("消息：" + _massage);
                    }//end if
                } else {
                    AidedBase.LogProt?.Info("购买失败，状态码：" + statusCode);
                    GAHelpers.GAPaySubmitFailedReason("code:" + statusCode);
                    // The server message has "<br>" tags stripped before it is stored and logged.
                    _massage = AidedBase.ReadJsonObjectKey(buyInfo, "msg").Replace("<br>", "");
                    AidedBase.LogProt?.Info("消息：" + _massage);
                }//end if
            } catch (Exception ex) {
                // Any exception is only logged. Fields keep whatever was set before the throw, so
                // a failure thrown by the request leaves the success flag false.
                AidedBase.LogProt?.Error("设置错误", ex);
            }
        }

        /// <summary>
        /// 推广渠道
        /// </summary>
        /// <returns></returns>
        private string GetAdvertisChannel() {
            // Reads the "cdir" file beside the executable as GBK text. A missing file or any read
            // error yields an empty channel.
            try {
                var fileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cdir");
                if (File.Exists(fileName)) {
                    var stream = new FileStream(fileName, FileMode.Open);
                    string fileText = new StreamReader(stream, Encoding.GetEncoding("gbk"), true).ReadToEnd();
                    stream.Close();
                    // Takes the text between the last directory separator and the last dot. On
                    // Windows, "a\b\xyz.exe" gives "xyz". With no separator the slice starts at
                    // index 0. With no dot the length is negative, the call throws, and the catch
                    // returns empty.
                    return fileText.Substring(fileText.LastIndexOf(Path.DirectorySeparatorChar) + 1, fileText.LastIndexOf(".") - fileText.LastIndexOf(Path.DirectorySeparatorChar) - 1).Trim();
                } else {
                    return string.Empty;
                }//end if

            } catch (Exception ex) {
                AidedBase.LogProt?.Error("获取本地配置文件异常", ex);
                return string.Empty;
            }
        }

        #endregion 私有构造
    }
}
