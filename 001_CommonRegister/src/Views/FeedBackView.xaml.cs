/*
 * Collects a user's feedback message and email address, optionally bundles log files and up to two
 * chosen pictures into a zip, and sends it all with FeedBack.SendMail. The submit handler checks
 * the inputs on the UI thread, then does the file copying, zipping and sending on a background
 * task while a modal status dialog stays open. When that task ends, it updates the dialog and
 * re-enables the submit button through the dispatcher. The chosen picture paths live in
 * imgNameFileList, which the add and remove handlers change and RefreshImgName mirrors into the
 * two name labels.
 */
namespace CommonRegister.Views
{
    using CommonRegister.Helpers;
    using CommonRegister.HelpersInternal;
    using CommonRegister.ViewModels;
    using DllWrapper.FeedBack;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    /// <summary>
    /// FeedBackView.xaml 的交互逻辑
    /// </summary>
    public partial class FeedBackView : Window
    {
        /// <summary>
        /// Process id passed unchanged to FeedBack.SendMail.
        /// </summary>
        public int _pid;
        /// <summary>
        /// Only its two-letter language code is read, to switch the status dialog to right-to-left
        /// for Arabic.
        /// </summary>
        public CultureInfo _language;
        public ScrollViewer ScrollViewer { get; set; }
        /// <summary>
        /// Extra text appended to the end of the mailed message body.
        /// </summary>
        public string _info;
        /// <summary>
        /// Full paths of the chosen pictures, in the order added; the add handler keeps it at two
        /// entries or fewer.
        /// </summary>
        private ArrayList imgNameFileList;
        /// <summary>
        /// Paths behind the first and second name labels, set by RefreshImgName so the remove
        /// handlers know which entry each label stands for.
        /// </summary>
        private string imgNameFilePath1;
        private string imgNameFilePath2;

        /// <summary>
        /// Only stores its arguments; the picture list starts empty.
        /// </summary>
        public FeedBackView(CultureInfo culture, int pid, string info)
        {
            InitializeComponent();
            _language = culture;
            _pid = pid;
            _info = info;
            imgNameFileList = new ArrayList();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 当按鼠标按钮时发生
        /// </summary>
        private void TitleBarGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left mouse button is down, so the exception is swallowed
            // to let other clicks on the title bar pass harmlessly.
            try
            {
                this.DragMove();
            }
            catch
            {
            }
        }

        private static bool IsEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            email = email.Trim();

            return new Regex(@"^([a-zA-Z0-9_-])+(\.([a-zA-Z0-9_-])+)*@((\[(((\d{1,3})\.){3}(\d{1,3}))\])|(([a-zA-Z0-9_-])+(\.([a-zA-Z0-9_-])+)*\.([a-zA-Z])+))$", RegexOptions.IgnoreCase).IsMatch(email);
        }

        /// <summary>
        /// 当点击提交按钮时发生
        /// </summary>
        private void Btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            Brush errorBorderBrush = (Brush)new BrushConverter().ConvertFrom("#D93E7C");
            // On any invalid input, each field gets the error border or a cleared border on its
            // own, and nothing is sent; an invalid email also wipes the textbox.
            if (!IsEmail(emailTbox.Text) || string.IsNullOrEmpty(feedBackContentTxt2.Text))
            {
                if (!IsEmail(emailTbox.Text))
                {
                    emailTbox.BorderBrush = errorBorderBrush;
                    emailTbox.Text = "";
                    enterEmailErrorTxt.Visibility = Visibility.Visible;
                }
                else
                {
                    emailTbox.BorderBrush = Brushes.Transparent;
                    enterEmailErrorTxt.Visibility = Visibility.Hidden;
                }
                if (string.IsNullOrEmpty(feedBackContentTxt2.Text))
                    feedBackContentTxt2.BorderBrush = errorBorderBrush;
                else
                    feedBackContentTxt2.BorderBrush = Brushes.Transparent;
                return;
            }
            enterEmailErrorTxt.Visibility = Visibility.Hidden;
            emailTbox.BorderBrush = Brushes.Transparent;
            feedBackContentTxt2.BorderBrush = Brushes.Transparent;

            // 改变情景
            this.btn_Submit.IsEnabled = false;

            // These control values are read here on the UI thread because WPF controls cannot be
            // touched from the background task below.
            bool ischeckLog = this.logsCheckBox.IsChecked.Value;
            string emailText = this.emailTbox.Text;
            // For example, "Crash", "It closes" and info "v=1" give "Crash  It closes  v=1", with
            // two spaces between parts.
            string contentext = feedBackContentTxt1.Text + "  " + feedBackContentTxt2.Text + "  " + _info;
            // The dialog opens in the sending state and is later switched to success or failure by
            // the task.
            FeedbackDialogMessageBox dialogMessageBox = new FeedbackDialogMessageBox(FeedBackState.IsSending) { DataContext = MainViewModel.Instance };
            if (_language.TwoLetterISOLanguageName == "ar")
                dialogMessageBox.FlowDirection = FlowDirection.RightToLeft;
            dialogMessageBox.Owner = this;
            Task.Factory.StartNew(() =>
            {
                bool isresult = false;
                // The task waits 100 ms before its work; ShowDialog below is called right after
                // StartNew returns.
                Thread.Sleep(100);
                try
                {
                    // 拷贝日志文件夹到目录
                    string attextFileDir = CommonUrlAction.CompressLog?.Invoke();


                    // Any leftover Log folder is deleted first, so files from an earlier attempt
                    // cannot end up in the new zip.
                    string targetPath = System.IO.Path.Combine(attextFileDir, "Log");
                    if (System.IO.Directory.Exists(targetPath))
                    {
                        System.IO.Directory.Delete(targetPath, true);
                    }
                    // Stays null when logs are unchecked and no pictures are chosen, so SendMail
                    // then gets no attachment path.
                    string filepath = null;
                    if (ischeckLog)
                    {
                        new DirectoryInfo(attextFileDir).CreateSubdirectory("Log");
                        FeedBackHelper.CopyFile(attextFileDir, targetPath, ".log");

                        if (imgNameFileList.Count != 0)
                        {
                            int imgNumber = 1;
                            foreach (string imgName in imgNameFileList)
                            {
                                // Pictures are renamed by position while keeping their extension,
                                // e.g. [C:\a\x.png, D:\y.jpg] become Log\picture1.png and
                                // Log\picture2.jpg; true overwrites any file already there.
                                File.Copy(imgName, String.Format(@"{0}\picture{1}{2}", targetPath, imgNumber, Path.GetExtension(imgName)), true);
                                imgNumber += 1;
                            }
                        }

                        // The zip is written beside the Log folder, as Log.zip in the directory
                        // returned by CompressLog.
                        FeedBackCreateZipFile(targetPath, attextFileDir);
                        filepath = attextFileDir + @"\Log.zip";
                    }
                    else
                    {
                        if (imgNameFileList.Count != 0)
                        {
                            new DirectoryInfo(attextFileDir).CreateSubdirectory(@"Log");
                            int imgNumber = 1;
                            foreach (string imgName in imgNameFileList)
                            {
                                File.Copy(imgName, string.Format(@"{0}\picture{1}{2}", targetPath, imgNumber, Path.GetExtension(imgName)), true);
                                imgNumber += 1;
                            }
                            FeedBackCreateZipFile(targetPath, attextFileDir);
                            filepath = attextFileDir + @"\Log.zip";
                        }
                    }

                    // Only the temporary Log folder is removed here; Log.zip stays so SendMail can
                    // attach it.
                    if (Directory.Exists(targetPath))
                    {
                        Directory.Delete(targetPath, true);
                    }

                    // Any exception before this point, including a null directory from a missing
                    // CompressLog delegate reaching Path.Combine, skips the send and leaves
                    // isresult false.
                    isresult = FeedBack.SendMail(_pid, emailText, contentext, filepath);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog("【反馈邮件发生错误！】", ex);
                }
                finally
                {
                    // Invoke runs this on the UI thread; it is handled while ShowDialog below runs
                    // its modal loop. On success the feedback window hides and the dialog shows
                    // success; on failure it shows failure. In both cases the button is
                    // re-enabled.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        try
                        {
                            if (isresult)
                            {
                                this.Hide();
                                dialogMessageBox.FeedBackMessageBox(FeedBackState.SendSuccess);
                            }
                            else
                            {
                                dialogMessageBox.FeedBackMessageBox(FeedBackState.SendFailed);
                            }
                        }
                        catch
                        {
                        }
                        btn_Submit.IsEnabled = true;
                    });
                }
            });
            // Blocks this handler until the user closes the status dialog, while the task runs in
            // the background.
            dialogMessageBox.ShowDialog();
        }

        /// <summary>
        /// 压缩文件
        /// </summary>
        private void FeedBackCreateZipFile(string filesPath, string targetPath)
        {
            // A missing source folder is logged and no zip is made; the caller still sets its
            // attachment path to Log.zip.
            if (!Directory.Exists(filesPath))
            {
                LogHelper.WriteLog(@"FeedBack -> Files Zip Error" + filesPath);
                return;
            }

            // filesPath is the folder whose files are packed; targetPath is where Log.zip is
            // written, and any old zip there is deleted first.
            string outputFilename = targetPath + @"\Log.zip";
            if (File.Exists(outputFilename))
            {
                File.Delete(outputFilename);
            }

            try
            {
                // Only files directly in the folder are packed, not subfolders, each stored under
                // its bare file name.
                string[] filenames = Directory.GetFiles(filesPath);
                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(outputFilename)))
                {
                    // 9 is the strongest compression level, and the buffer copies 51200 bytes per
                    // read.
                    zipStream.SetLevel(9);
                    byte[] buffer = new byte[51200];
                    foreach (string file in filenames)
                    {
                        ZipEntry zipEntry = new ZipEntry(Path.GetFileName(file))
                        {
                            DateTime = DateTime.Now
                        }; zipStream.PutNextEntry(zipEntry);
                        using (FileStream stream = File.OpenRead(file))
                        {
                            int bytesRead;
                            // Copies until Read returns 0; that last pass writes zero bytes, which
                            // adds nothing.
                            do
                            {
                                bytesRead = stream.Read(buffer, 0, buffer.Length);
                                zipStream.Write(buffer, 0, bytesRead);
                            }
                            while (bytesRead > 0);
                        }
                    }
                    zipStream.Finish();
                    zipStream.Close();
                }
            }
            catch (Exception ex)
            {
                // Compression errors are only written to the console and log, so the caller goes
                // on to delete the Log folder and send.
                Console.WriteLine("执行时发生异常", ex);
                LogHelper.WriteExceptionLog("FeedBack -> 压缩任务发生异常", ex);
            }
        }

        /// <summary>
        /// 图片向列表里面添加
        /// </summary>
        private void AddImg_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            // One picture per pick; the filter allows jpg, png, gif and bmp.
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "图片文件(*.jpg,*.png,*.gif,*.bmp)|*.jpg;*.png;*.gif;*.bmp";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string imgPath = openFileDialog.FileName;
                // Picking a file already in the list changes nothing except refreshing the labels.
                if (imgNameFileList.Contains(imgPath))
                {
                    RefreshImgName();
                    return;
                }
                // When two pictures are already listed, the oldest is dropped first, e.g. [a, b]
                // plus c gives [b, c].
                if (imgNameFileList.Count >= 2)
                {
                    imgNameFileList.RemoveAt(0);
                }
                imgNameFileList.Add(imgPath);
                
                RefreshImgName();
            }
        }
        /// <summary>
        /// 图片Name Label刷新
        /// </summary>
        private void RefreshImgName()
        {
            // Exactly one of the three count branches runs. The "at most two pictures" hint is
            // shown only when the list is empty, and the add button is disabled only when two are
            // listed.
            if (imgNameFileList.Count == 0)
            {
                imgName1Txt.Content = null;
                imgName2Txt.Content = null;
                imgName1Txt.ToolTip = null;
                imgName2Txt.ToolTip = null;
                imgNameFilePath1 = null;
                imgNameFilePath2 = null;
                mostTwoImg.Visibility = Visibility.Visible;
            }
            if (imgNameFileList.Count == 1)
            {
                imgName1Txt.Content = System.IO.Path.GetFileName(imgNameFileList[0].ToString());
                imgName2Txt.Content = null;
                imgName1Txt.ToolTip = System.IO.Path.GetFileName(imgNameFileList[0].ToString());
                imgName2Txt.ToolTip = null;
                imgNameFilePath1 = imgNameFileList[0].ToString();
                imgNameFilePath2 = null;
                addImg.IsEnabled = true;
                mostTwoImg.Visibility = Visibility.Collapsed;
            }
            if (imgNameFileList.Count == 2)
            {
                imgName1Txt.Content = System.IO.Path.GetFileName(imgNameFileList[0].ToString());
                imgName2Txt.Content = System.IO.Path.GetFileName(imgNameFileList[1].ToString());
                imgName1Txt.ToolTip = System.IO.Path.GetFileName(imgNameFileList[0].ToString());
                imgName2Txt.ToolTip = System.IO.Path.GetFileName(imgNameFileList[1].ToString());
                imgNameFilePath1 = imgNameFileList[0].ToString();
                imgNameFilePath2 = imgNameFileList[1].ToString();
                mostTwoImg.Visibility = Visibility.Collapsed;
                addImg.IsEnabled = false;
            }
        }
        /// <summary>
        /// 图片删除1
        /// </summary>
        private void ImgName1Txt_Click(object sender, RoutedEventArgs e)
        {
            // Clicking a name label removes that picture; the guard also covers a null path when
            // the label is empty.
            if (imgNameFileList.Contains(imgNameFilePath1))
            {
                imgNameFileList.Remove(imgNameFilePath1);
            }
            RefreshImgName();
        }

        /// <summary>
        /// Same as the first label, but for the second listed picture.
        /// </summary>
        private void ImgName2Txt_Click(object sender, RoutedEventArgs e)
        {
            if (imgNameFileList.Contains(imgNameFilePath2))
            {
                imgNameFileList.Remove(imgNameFilePath2);
            }
            RefreshImgName();
        }
    }
}
