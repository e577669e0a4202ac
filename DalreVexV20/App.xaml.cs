/*
 * Sets up the program at startup. One FileLog is used for logging and analytics in both libraries,
 * and the registration adapter is handed in. The libraries' link, support and feedback hooks are
 * then wired to addresses from appSettings before the main window opens.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows;
using CommonRegister.Helpers;
using IxdeNia.Helpers;

namespace DalreVexV20
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The single instance serves as both ILogBase and IGABase, so log lines and analytics
            // lines end up in the same file.
            var log = new FileLog();
            ResourceDictionaryHelper.InitLogger(log);
            TSChinesePurchaseInitHelper.InitLogger(log);
            TSChinesePurchaseInitHelper.InitGABase(log);
            TSChinesePurchaseInitHelper.InitRegisters(new AccountRegisters());

            CommonUrlAction.CompressLog = () => FileLog.Folder;
            CommonUrlAction.GACollect += (category, action, label) => log.Log($"GA {category} {action} {label}");
            CommonUrlAction.OpenBrowser += url => Process.Start(url);
            // The buyType argument is ignored, so every purchase type opens BuyUrl. A missing
            // appSettings key gives null here.
            CommonUrlAction.OfficalBuyProduct += buyType => Process.Start(ConfigurationManager.AppSettings["BuyUrl"]);
            // A single delegate is attached to three events, so support, register query and order
            // problem all open SupportUrl.
            Action openSupport = () => Process.Start(ConfigurationManager.AppSettings["SupportUrl"]);
            CommonUrlAction.Support += openSupport;
            CommonUrlAction.RegisterQuery += openSupport;
            CommonUrlAction.OrderProblem += openSupport;
            TSChinesePurchaseInitHelper.FeedBackFunc += () => FeedBackHelper.ShowFeedBackWin();
            TSChinesePurchaseInitHelper.JumpWebBuyFunc += () => Process.Start(ConfigurationManager.AppSettings["BuyUrl"]);
            TSChinesePurchaseInitHelper.PrivacyPolicyFunc += () => Process.Start(ConfigurationManager.AppSettings["PrivacyPolicyUrl"]);
            TSChinesePurchaseInitHelper.UserAgreementFunc += () => Process.Start(ConfigurationManager.AppSettings["UserAgreementUrl"]);

            NewRegisterBuyHelper.AccountDomain = ConfigurationManager.AppSettings["AccountDomain"];
            TSResourceResetHelper.SetProductMinPid(ResourceDictionaryHelper.ProductInfo.ProductID);

            MainWindow = new MainWindow();
            MainWindow.Show();
            // AutoLogon runs only after the main window has been created and shown.
            NewRegisterBuyHelper.AutoLogon();
        }
    }
}
