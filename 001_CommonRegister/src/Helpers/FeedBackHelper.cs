/*
 * Shows a feedback dialog on the WPF dispatcher thread and packs a directory's top-level files
 * into a flat zip archive. ShowFeedBackWin fills in the culture and product id from
 * ResourceDictionaryHelper before building the view, and it requires CommonUrlAction.CompressLog
 * to be set first. CreateZipFile can call CopyFile to stage matching files into a "tempZip"
 * subfolder. It then writes each file through FileZipEntry into one ZipOutputStream that shares a
 * single buffer, and deletes the staging folder afterward.
 */
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows;
using CommonRegister.ViewModels;
using CommonRegister.Views;
using ICSharpCode.SharpZipLib.Zip;

namespace CommonRegister.Helpers
{
    public class FeedBackHelper
    {
        /// <summary>
        /// Runs once before the first static member is used, so resources are initialised before
        /// ShowFeedBackWin reads CurrentCulture or ProductInfo.
        /// </summary>
        static FeedBackHelper()
        {
            ResourceDictionaryHelper.Init();
        }

        /// <summary>
        /// 问题反馈日志
        /// </summary>
        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("FeedBack_" + log);
        }

        /// <summary>
        /// 显示问题反馈窗口
        /// </summary>
        [Obsolete("此方法已无效，请使用FeedbackCommon公共库")]
        public static void ShowFeedBackWin(CultureInfo culture = null,int pid = 0, string info ="",Window owner = null)
        {
            // Fails before any UI work if the log compressor has not been configured.
            if (CommonUrlAction.CompressLog == null)
            {
                throw new Exception("CompressLog is not set");
            }

            // A null culture falls back to the current one, while a supplied culture reloads the
            // language resources so the window uses that language.
            if (culture == null)
            {
                culture = ResourceDictionaryHelper.CurrentCulture;
            }
            else
            {
                ResourceDictionaryHelper.InitLanguageResource(culture);
            }

            // A pid of 0 means the configured product id is used.
            if (pid == 0)
            {
                pid = ResourceDictionaryHelper.ProductInfo.ProductID;
            }

            // Invoke runs synchronously on the UI thread, and ShowDialog blocks, so the caller
            // waits until the window closes. Exceptions are only logged, never rethrown.
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    FeedBackView win = new FeedBackView(culture, pid, info)
                    {
                        DataContext = MainViewModel.Instance
                    };
                    // These values are set on the shared singleton view model, so they remain for
                    // anything else bound to it.
                    MainViewModel.Instance.CurrentLanguage = culture;
                    MainViewModel.Instance.InitImages();//加载界面图片
                    // Only Arabic switches the layout to right-to-left.
                    if (culture.TwoLetterISOLanguageName == "ar")
                    {
                        win.FlowDirection = FlowDirection.RightToLeft;
                    }

                    if (owner!=null)
                    {
                        win.Owner = owner;
                    }
                    win.ShowDialog();
                }
                catch (Exception ex)
                {
                    WriteLog("窗口显示异常:" + ex.Message);
                }
            });
        }
                
        /// <summary>
        /// 方法已无效，请使用FeedbackCommon公共库
        /// </summary>
        [Obsolete("此方法已无效，请使用FeedbackCommon公共库")]
        public static void CreateZipFile(string filesPath, bool copy,string targetPath = "", string fileZipName = "",string fileType="*")
        {
            // The zip name gets a leading backslash so the concatenation below forms a path, e.g.
            // targetPath "C:\logs" with "a.zip" gives "C:\logs\a.zip". An empty name gives
            // "zipFile.zip".
            if (Directory.Exists(filesPath))//如果目录存在
            {
                if (string.IsNullOrEmpty(targetPath))
                {
                    targetPath = filesPath;
                }
                if (string.IsNullOrEmpty(fileZipName))//如果 目标压缩文件名为空
                {
                    fileZipName = "\\zipFile.zip";
                }
                else
                {
                    fileZipName = "\\" + fileZipName;
                }                   
            }
            else
            {
                //不存在目录
                Console.WriteLine("{0}目录不存在", filesPath);
                return;
            }
            string zipFile = targetPath + fileZipName;//目标ZIP文件
            // Removing the old archive lets File.Create start an empty file.
            if (File.Exists(zipFile))//如果文件中已存在同名文件
            {
                File.Delete(zipFile);   //删除
            }
            // In copy mode, entries come from the staging folder inside the source directory
            // instead of from the source itself.
            if (copy)
            {
                //如果复制
                new DirectoryInfo(filesPath).CreateSubdirectory("tempZip");//在指定目录下创建文件夹     
                string tempZipFileDir = Path.Combine(filesPath, "tempZip");//临时文件夹
                //复制文件
                CopyFile(filesPath, tempZipFileDir, fileType);
                filesPath = tempZipFileDir;//修改原因：压缩文件夹下文件时，文件夹内的名字为绝对路径文件夹名字。
            }
            try
            {
                // Only top-level files are listed, so subfolders such as tempZip are skipped.
                // Listing happens before File.Create, so a new zip in the same folder is not added
                // to itself.
                string[] fileArray = Directory.GetFiles(filesPath);//获取文件路径 
                using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFile)))
                {
                    s.SetLevel(9);//压缩级别 0-9
                    byte[] buffer = new byte[1024 * 50];//缓存大小               
                    for (int i = 0; i < fileArray.Length; i++)
                    {
                        string file = fileArray[i];   //依次读取文件 
                        // Matching lowercases the extension and tests substring containment, so
                        // ".log" or "log" matches "a.LOG". An uppercase fileType never matches.
                        if(fileType!="*")
                        {
                            if (Path.GetExtension(file).ToLower().Contains(fileType))//加不加something(* 时) 则匹配任何类型的文件
                            {
                                FileZipEntry(file, s, buffer);                                
                            }
                            continue;
                        }
                        FileZipEntry(file, s, buffer);//压缩
                    }
                    // Finish writes the archive's central directory, which makes the zip readable.
                    s.Finish();
                    s.Close();
                } 
                // The staging folder is removed only after the archive has been written.
                if (copy)
                {
                    Directory.Delete(filesPath, true);//因为temp临时文件夹为在原目录下，压缩完成后就删除了
                } 
            }
            catch (Exception ex)
            {
                Console.WriteLine("目录不存在{0}", ex);
            }
        }

        /// <summary>
        /// 压缩单文件
        /// </summary>
        static void FileZipEntry(string file, ZipOutputStream s, byte[] buffer)
        {
            ZipEntry entry;
            // The entry time is the moment of zipping, not the file's own timestamp.
            entry = new ZipEntry(Path.GetFileName(file));//在压缩文件中只存文件名字，目录丢弃掉
            entry.DateTime = DateTime.Now;
            s.PutNextEntry(entry);
            using (FileStream fs = File.OpenRead(file))
            {
                int sourceBytes;
                // Reads continue until Read returns 0. The last Write then writes zero bytes.
                do
                {
                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                    s.Write(buffer, 0, sourceBytes);
                } while (sourceBytes > 0);
            };
        }

        /// <summary>
        /// 方法已无效，请使用FeedbackCommon公共库
        /// </summary>
        [Obsolete("此方法已无效，请使用FeedbackCommon公共库")]
        public static void CopyFile(string src, string saveFilePath, string fileType = "*")
        {
            // Copies only top-level files with the same extension filter as CreateZipFile. Files
            // already present in the target are left as they are, even though Copy is called with
            // overwrite true.
            string[] filePath = Directory.GetFiles(src);//获取文件路径 
            for (int i = 0; i < filePath.Length; i++)
            {
                string file = filePath[i];
                if (fileType != "*")
                {
                    if (Path.GetExtension(file).ToLower().Contains(fileType))//加不加something(* 时) 则匹配任何类型的文件
                    {
                        string targetFile = saveFilePath + "\\" + Path.GetFileName(file);
                        if (!File.Exists(targetFile))
                        {
                            File.Copy(file, targetFile, true);
                        }
                    }
                    continue;
                }
                string savePath = saveFilePath + "\\" + Path.GetFileName(file);//构造文件说在路径和文件名
                if (!File.Exists(savePath))
                {
                    File.Copy(file, savePath, true);
                }
            }
        }
    }
}
