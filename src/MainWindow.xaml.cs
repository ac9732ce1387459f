/*
 * Installs a program from the network. At construction it ends other running copies of itself,
 * shows a downloading layout and starts a worker thread running NewSetup, which downloads a zip
 * over HTTP, extracts it under Program Files, puts a desktop shortcut to the extracted executable,
 * opens that shortcut and shuts down. The choice buttons take a second route through SetPath,
 * which fetches a setup executable with either the thunder engine or the plain HTTP loop and then
 * starts it. Both download routes write total and totalDownloadedByte, and a background TimeCheck
 * thread reads them each second to show speed and remaining time. Worker threads reach the UI only
 * through Dispatcher.BeginInvoke.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Input;
using ICSharpCode.SharpZipLib.Zip;
using WshShell = IWshRuntimeLibrary.WshShell;
using IWshShortcut = IWshRuntimeLibrary.IWshShortcut;
using System.Diagnostics;
using System.Threading;

namespace PCdownload
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Bytes received so far in the current download. The download thread writes it, and
        /// TimeCheck and the queued UI updates read it without any locking.
        /// </summary>
        private long totalDownloadedByte;
        /// <summary>
        /// Expected size in bytes. It comes from the HTTP Content-Length or from the file size that
        /// thunder.XLQueryTaskInfo reports. TimeCheck shows nothing while it is 0.
        /// </summary>
        private long total;
        /// <summary>
        /// Set when TimeCheck starts. The remaining-time estimate divides the bytes received by the
        /// seconds elapsed since this moment.
        /// </summary>
        private DateTime starttime;
        /// <summary>
        /// totalDownloadedByte as of the previous TimeCheck tick. The difference across the
        /// one-second sleep gives the bytes-per-second figure.
        /// </summary>
        private long TimeDownload;

        /// <summary>
        /// Folder for downloads, starting at the user's temp folder. Callers append file names to
        /// it by plain concatenation, so it must end with a separator.
        /// </summary>
        private string path = System.IO.Path.GetTempPath();//下载地址 

        /// <summary>
        /// Counts clicks of Button_Click_2. A value of 0 runs the first bundled installer, 1 runs
        /// the second, and later values match no case.
        /// </summary>
        private int step=0;
        /// <summary>
        /// Makes SetPath use the thunder engine. Only the two NormalDown handlers set it to false,
        /// and nothing sets it back to true.
        /// </summary>
        private bool isfast=true;
       

        public MainWindow()
        {
            // Other copies are ended before the window is built, so only one installer runs.
            KillProcessExists();
            InitializeComponent();


            InitUI();

            // NewSetup runs on a foreground thread, so the process stays alive until it returns or
            // something shuts the application down.
            ThreadStart a = NewSetup;
            Thread thread = new Thread(a);
            thread.Start();
        }


        private void KillProcessExists()
        {
            // Matches processes by the current process name and kills every one whose Id differs
            // from this process.
            Process prc = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(prc.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != prc.Id)
                {
                    process.Kill();
                }
            }
        }




        public string  RunCmd(string command)
        {

            // Runs the command in a hidden cmd.exe and returns what the shell printed to standard
            // output.
            Process p = new Process();

            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // Error output is read asynchronously so the error pipe is drained. No handler is
            // attached, so that text is dropped.
            p.BeginErrorReadLine();
            p.StandardInput.AutoFlush = true;
            p.StandardInput.WriteLine(command);
            // The trailing exit closes the shell, which ends its output. Without it, ReadToEnd
            // would block forever.
            p.StandardInput.WriteLine("exit");
            return p.StandardOutput.ReadToEnd();
        }


        private void InitUI()
        {
            // Sets the downloading layout: the progress bar, DownloadLabel and Timelabel are
            // visible, and every choice, browse and open control is collapsed.
            Progressbar1.Visibility = Visibility.Visible;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Collapsed;
            Position.Visibility = Visibility.Collapsed;
            LiuLanBtn.Visibility = Visibility.Collapsed;
            OpenBtn.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Collapsed;
            nextBtn.Visibility=Visibility.Collapsed;

            StartBtn.Visibility = Visibility.Collapsed;
            FastDown1.Visibility =
            NormalDown1.Visibility =
            FastDown2.Visibility =
            NormalDown2.Visibility =
            LiuLanFrame.Visibility =
                Visibility.Collapsed;

            // Overrides the collapse a few lines above, so DownloadLabel ends up visible.
            DownloadLabel.Visibility=Visibility.Visible;
            Timelabel.Visibility=Visibility.Visible;

            DIYBtn.Visibility = Visibility.Collapsed;
            DownloadLabel.Content = "正在下载，请稍候";
        }


        /// <summary>
        /// 开始下载
        /// </summary>
        public bool DownloadFile(string downLoadUrl, string saveFullName)
        {
            // Streams the response into saveFullName in 1 KB chunks and returns true only when a
            // zero-byte read ends the loop. Any exception shows a message, aborts the request,
            // queues an application shutdown and returns false.
            bool returnValue = false;
            HttpWebRequest httpWebRequest = null;

            try
            {

                httpWebRequest = (HttpWebRequest)WebRequest.Create(downLoadUrl);

                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Stream responseStream = httpWebResponse.GetResponseStream();
                Stream fileStream = new FileStream(saveFullName, FileMode.Create);

                // Resets the shared counter so that progress and speed start from zero for this
                // file.
                totalDownloadedByte = 0;

                byte[] by = new byte[1024];
                // The first chunk is read before the loop. Each pass writes the chunk it holds and
                // then reads the next, so the final zero-length read ends the loop without
                // writing.
                int osize = responseStream.Read(by, 0, by.Length);
                // The label shows both counts in whole megabytes by integer division. For example,
                // 5,767,168 bytes shows as 5MB.
                total = httpWebResponse.ContentLength;
                // The timer starts only after the response headers and first chunk have arrived,
                // so a failed connection never starts it.
                ThreadStart a = TimeCheck;//计时器
                Thread thread = new Thread(a);
                thread.IsBackground = true;
                thread.Start();
                while (osize > 0)
                {
                    totalDownloadedByte = osize + totalDownloadedByte;
                    fileStream.Write(by, 0, osize);
                    osize = responseStream.Read(by, 0, by.Length);


                    // Each chunk queues a UI update. The lambda reads the shared fields when it
                    // runs, not when it is queued, so it shows the latest count. For example,
                    // 524,288 of 2,097,152 bytes gives 0.25 × 100 = 25.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DownloadLabel.Content = $"下载进度：{totalDownloadedByte / 1024 / 1024}MB/{total / 1024 / 1024}MB";
                        double progress = ((float)totalDownloadedByte / (float)total) * 100;
                        Progressbar1.Value = progress;

                    }));
                }

                System.Threading.Thread.Sleep(100);
                // The result is set before the streams close. An exception while closing still
                // lands in the catch, but the method then returns the already-set true.
                returnValue = true;
                fileStream.Close();
                responseStream.Close();

            }
            catch (System.Exception)
            {
                // The message box blocks this worker thread until it is dismissed. The shutdown is
                // then queued on the UI thread, because Application.Shutdown must run on the
                // dispatcher's thread.
                System.Windows.MessageBox.Show("下载失败，请重新下载");
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                }
                Dispatcher.BeginInvoke(new Action(() => System.Windows.Application.Current.Shutdown()));
            }

            return returnValue;
        }


        private void NewSetup()
        {

            // Prepares the folder. If it cannot be created, the user is told to choose a custom
            // location and nothing is downloaded.
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (System.Exception)
                {
                    System.Windows.Forms.MessageBox.Show("请选择自定义安装");
                    return;
                }

            }
            if (File.Exists(path + "YJGsetup.exe"))
                File.Delete(path + "YJGsetup.exe");

            // A failed download has already queued a shutdown inside DownloadFile, so this just
            // returns.
            if (!DownloadFile("http://offlinepackage.example/zip/QUAROTRODesigner.zip", path + "QUAROTRODesigner.zip"))
                return;
            // newUnZip reports failure only through its error callback. The flag therefore starts
            // true and flips only when that callback runs.
            bool unZipOk = true;
            // The trailing slash makes newUnZip create the Program Files folder if needed and lets
            // entry names be appended directly. newUnZip also deletes the zip afterwards.
            newUnZip(path + "QUAROTRODesigner.zip", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "/", null, null, () => unZipOk = false);
            if (!unZipOk)
            {
                System.Windows.MessageBox.Show("解压失败，请重新下载");
                Dispatcher.BeginInvoke(new Action(() => System.Windows.Application.Current.Shutdown()));
                return;
            }

            // Both actions are queued in order on the dispatcher, so the label change runs before
            // the shortcut work in the next action.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Progressbar1.Visibility = Visibility.Collapsed;
                Timelabel.Visibility = Visibility.Collapsed;
                DownloadLabel.Content = "正在解压和安装，请稍候";
            }));

            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The name given here must match the .lnk file opened on the next line. Opening
                // the shortcut through the shell starts the extracted executable, and then the
                // installer shuts down.
                CreateShortcutOnDesktop("门店宝", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "/QUAROTRODesigner/QUAROTRO.exe");
                Process.Start(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + @"\门店宝.lnk");
                System.Windows.Application.Current.Shutdown();
                
            }));
        }

       

        //监测进程是否存在
        private void CheckProcess(object processname, bool kill = false)
        {
            
            // The process list is taken once. Every pass of the loop rescans this same array, so
            // processes started later are never seen.
            Process[] pro = Process.GetProcesses();//获取已开启的所有进程


            bool flag = true;
            // Each pass leaves flag as set by the array's last process: a non-match sets it false,
            // a match with kill false sets it true, and a match with kill true leaves it
            // unchanged. The loop repeats while a pass ends with flag true.
            while (flag)
            {
                foreach (Process p in pro)
                {
                    if (p.ProcessName == (string)processname)//如果有这个进程则关闭
                    {
                        if (kill)
                        {
                            p.Kill();
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
            }


        }

        private void SetPath()
        {

            // Prepares the folder the same way NewSetup does. If it cannot be created, nothing is
            // downloaded.
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (System.Exception)
                {              
                    System.Windows.Forms.MessageBox.Show("请选择自定义安装");
                    return;
                }
             
            }
            // Removes an earlier copy so a fresh file is fetched.
            if (File.Exists(path + "YJGsetup.exe"))
                File.Delete(path + "YJGsetup.exe");

            // isfast selects the thunder engine. If either download returns false, the method ends
            // without starting anything.
            if (isfast)
            {
                if (!XlstartDownload(path + "YJGsetup.exe", "http://offlinepackage.example/zip/YJGsetup.exe", true))
                    return;
            }
            else if (!DownloadFile("http://offlinepackage.example/zip/YJGsetup.exe", path+"YJGsetup.exe"))
                return;
            // Starting the setup and shutting down are queued together on the UI thread, so the
            // shutdown follows the launch.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Process.Start(path + "YJGsetup.exe");
                System.Windows.Application.Current.Shutdown();
            }));

        }



        public bool XlstartDownload(string Path, string URL, bool HasLabel = false)
        {

            // Removes the target file and any files with the same name plus .td or .td.cfg beside
            // it before the engine starts.
            if (File.Exists(Path))
                File.Delete(Path);
            if (File.Exists(Path + ".td"))
                File.Delete(Path + ".td");
            if (File.Exists(Path + ".td.cfg"))
                File.Delete(Path + ".td.cfg");

            // 初始化
            if (!thunder.XLInitDownloadEngine())
            {
                // If the engine fails to initialise, the method returns false before any task is
                // added, so stop and uninit are not called.
                System.Windows.Forms.MessageBox.Show("高速下载引擎启动失败，请重新选择普通下载");
                return false;
            }

           
            
                // XLURLDownloadToFile fills this by ref. The later query and stop calls use it to
                // identify the task.
                int nTaskID = 0;
                bool returnValue = true;
                // 添加下载任务
                int nRet = thunder.XLURLDownloadToFile(Path, URL, "", ref nTaskID);

                // Starts the same timer thread that DownloadFile uses, reading the same shared
                // fields.
                ThreadStart a = TimeCheck;//计时器
                Thread thread = new Thread(a);
                thread.IsBackground = true;
                thread.Start();
                // 等待下载结束
                do
                {
                    // Polls once per second. Each poll overwrites total and totalDownloadedByte
                    // with the engine's figures.
                    Thread.Sleep(1000);

                    UInt64 nFileSize = 0;
                    UInt64 nDownloadSize = 0;
                    int taskStatus = -1;
                    nRet = thunder.XLQueryTaskInfo(nTaskID, ref taskStatus, ref nFileSize, ref nDownloadSize);
                    total = (long)nFileSize;
                    totalDownloadedByte = (long)nDownloadSize;
                    // A query returning 1 skips the progress and status checks for that pass. A
                    // continue in a do-while still tests the loop condition.
                    if (1 == nRet)
                        continue;

                    if (0 != nFileSize)
                    {
                        totalDownloadedByte = (long)nDownloadSize;
                        // Progress is rounded down to one decimal place. For example, 1,234 of
                        // 10,000 bytes gives 12.34, ×10 is 123.4, the floor is 123, and ÷10 gives
                        // 12.3.
                        double douProgress = (double)nDownloadSize / (double)nFileSize;
                        douProgress *= 100;
                        douProgress = Math.Floor(douProgress * 10) / 10;
                        // The progress bar moves only when HasLabel is true. SetPath passes true.
                        if (HasLabel)
                            Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Progressbar1.Value = douProgress;
                        }));

                    }



                    // 任务下载成功则退出
                    if (11 == taskStatus)
                    {
                        // A status of 11 ends the loop as success and 12 as failure, as the
                        // comments above say. The loop also ends when a query returns 11.
                        break;
                    }
                    // 任务下载失败则退出
                    else if (12 == taskStatus)
                    {
                        // After this failure, returnValue is false, so SetPath returns without
                        // launching the setup.
                        System.Windows.Forms.MessageBox.Show("高速下载失败，请使用普通下载");
                        returnValue = false;
                        break;
                    }

                } while (11 != nRet);

                // 停止任务
                thunder.XLStopTask(nTaskID);

                //退出反初始化引擎
                thunder.XLUninitDownloadEngine();

                

                // Every exit from the loop reaches this point, so the task is stopped and the
                // engine uninitialised on both success and failure.
                return returnValue;

        }

        /// <summary>
        /// 解压文件（此为加速版本）
        /// </summary>
        /// <param name="zipPath">压缩包路径（全地址）</param>
        /// <param name="unZipPath">解压路径（全路径）</param>
        /// <param name="unZipFile">回调每个解压包解压地址</param>
        /// <param name="succ">解压成功回调</param>
        /// <param name="error">解压失败回调</param>
        public void newUnZip(string zipPath, string unZipPath, Action<string> unZipFile = null, Action<string> succ = null,
            Action error = null, int count = 0)
        {
            // When zipPath is empty or the file is missing, nothing is extracted and only the
            // final delete runs.
            if (!string.IsNullOrEmpty(zipPath) && File.Exists(zipPath))
            {
                //解决文件名乱码
                ZipConstants.DefaultCodePage = 0;

                if (string.IsNullOrEmpty(unZipPath))
                {
                    // With no target given, extracts beside the zip into a folder named after it:
                    // C:/t/a.zip gives C:/t/a/.
                    unZipPath = zipPath.Replace(Path.GetFileName(zipPath), Path.GetFileNameWithoutExtension(zipPath)) + "/";
                }

                // The target folder is created here only when its path ends with "/". Otherwise,
                // each file's parent folder is created per entry.
                if (unZipPath.EndsWith("/"))
                {
                    if (!Directory.Exists(unZipPath))
                    {
                        Directory.CreateDirectory(unZipPath);
                    }
                }

                FileInfo fileInfo = new FileInfo(zipPath);

                // The zip is opened with read and delete sharing, so other handles can read or
                // delete it while this stream is open.
                using (ZipInputStream zipStream = new ZipInputStream(fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete)))
                {
                    try
                    {
                        ZipEntry fileNode;
                        while ((fileNode = zipStream.GetNextEntry()) != null)
                        {
                            // Entry names are appended directly, so unZipPath must end with a
                            // separator for the paths to be correct.
                            string filePath = $"{unZipPath}{fileNode.Name}";
                            // Skips any entry whose full path does not start with the target
                            // folder's full path, such as a name containing "../".
                            if (!Path.GetFullPath(filePath).StartsWith(Path.GetFullPath(unZipPath)))
                                continue;

                            if (fileNode.IsDirectory)
                            {
                                if (!Directory.Exists(filePath))
                                {
                                    Directory.CreateDirectory(filePath);
                                }
                            }
                            else if (fileNode.IsFile)
                            {
                                // Creates the parent folder even when no directory entry for it
                                // came earlier in the archive.
                                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                                using (FileStream destStream = File.Create(filePath))
                                {
                                    // Copies in 2 KB blocks. size is reused to hold the byte count
                                    // of each read.
                                    int size = 2048;
                                    byte[] data = new byte[size];
                                    try
                                    {
                                        while ((size = zipStream.Read(data, 0, data.Length)) > 0)
                                        {
                                            destStream.Write(data, 0, size);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A read failure inside an entry calls error and returns
                                        // at once. That return also skips the final delete, so the
                                        // zip stays on disk.
                                        if (error != null)
                                        {
                                            error();
                                        }

                                        return;
                                    }
                                }

                                // Called once per extracted file, after its stream has been
                                // closed.
                                if (unZipFile != null)
                                {
                                    unZipFile(filePath);
                                }
                            }
                        }

                        if (succ != null)
                        {
                            succ(unZipPath);
                        }
                    }
                    catch
                    {
                        // Any other exception retries the whole extraction once. count starts at
                        // 0, the retry passes 1, and a second failure calls error. The retry opens
                        // the zip again while the first stream is still open, which the read
                        // sharing allows.
                        if (count < 1)
                        {
                            newUnZip(zipPath, unZipPath, unZipFile, succ, error, count += 1);
                        }
                        else
                        {
                            if (error != null)
                            {
                                error();
                            }
                        }
                    }
                }
            }
            #region 删除源文件
            // Runs after success, after the retry, and when zipPath was missing. After a retry the
            // inner call has already deleted the zip, and File.Delete does nothing for a file that
            // no longer exists.
            File.Delete(zipPath);
            #endregion
        }
        //计时器
        private void TimeCheck()
        {
            // Loops until the process ends, since callers mark this thread background. Each
            // second, once both counts are non-zero, it shows the speed in KB/s and the remaining
            // time as h:m:s.
            starttime = DateTime.Now;
            while (true)
            {
                if (total != 0 && totalDownloadedByte != 0)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Timelabel.Content = "下载速度:" + (totalDownloadedByte - TimeDownload) / 1024 + "kb/s   ";
                        // Remaining seconds are bytes left divided by average bytes per second.
                        // For example, 10,000,000 total with 2,000,000 received after 10 s gives
                        // 8,000,000 / 200,000 = 40, shown as 0:0:40.
                        Timelabel.Content += "剩余时间 " + (int)(((total - totalDownloadedByte) / (totalDownloadedByte / (DateTime.Now - starttime).TotalSeconds)) / 3600) + ":" + (int)(((total - totalDownloadedByte) / (totalDownloadedByte / (DateTime.Now - starttime).TotalSeconds)) / 60 % 60) + ":" + (int)(((total - totalDownloadedByte) / (totalDownloadedByte / (DateTime.Now - starttime).TotalSeconds)) % 60);
                        // The baseline is updated inside the UI callback, so the next speed figure
                        // measures from when this update actually ran.
                        TimeDownload = totalDownloadedByte;
                    }));

                }
                Thread.Sleep(1000);
            }
        }

        //创建快捷方式
        public static void CreateShortcut(string directory, string shortcutName, string targetPath,
        string description = null, string iconLocation = null)
        {
            // Creates the folder if needed, then saves shortcutName.lnk there. The shortcut points
            // at targetPath and uses the target's folder as its working directory.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            string shortcutPath = Path.Combine(directory, string.Format("{0}.lnk", shortcutName));
            WshShell shell = new WshShell();
            IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);//创建快捷方式对象
            shortcut.TargetPath = targetPath;//指定目标路径
            shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);//设置起始位置
            shortcut.WindowStyle = 1;//设置运行方式，默认为常规窗口
            shortcut.Description = description;//设置备注
            shortcut.Save();//保存快捷方式
        }

        //在桌面上创建快捷方式
        public static void CreateShortcutOnDesktop(string shortcutName, string targetPath,
        string description = null, string iconLocation = null)
        {
            // Uses the current user's desktop folder.
            string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);//桌面的路径
            CreateShortcut(desktop, shortcutName, targetPath, description, iconLocation);
        }

        //立即下载按钮
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Switches to the downloading layout, then runs SetPath on a new foreground thread
            // with the current isfast and path.
            Progressbar1.Visibility = Visibility.Visible;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Collapsed;
            Position.Visibility = Visibility.Collapsed;
            LiuLanBtn.Visibility = Visibility.Collapsed;
            StartBtn.Visibility = Visibility.Collapsed;
            DIYBtn.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Visible;
            DownloadLabel.Content = "正在下载，请稍后";
            ThreadStart a = SetPath;
            Thread thread = new Thread(a);
            thread.Start();
        }

        //定制安装按钮（一）
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Shows the custom-location controls and the second pair of download buttons, with the
            // current folder in Position.
            FastDown2.Visibility = Visibility.Visible;
            NormalDown2.Visibility = Visibility.Visible;
            FastDown1.Visibility = Visibility.Collapsed;
            NormalDown1.Visibility = Visibility.Collapsed;
            StartBtn.Visibility = Visibility.Collapsed;
            DIYBtn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Visible;
            Position.Visibility = Visibility.Visible;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Visible;
            LiuLanBtn.Visibility = Visibility.Visible;
            LiuLanFrame.Visibility = Visibility.Visible;
            Position.Content = path;
        }

        //浏览按钮
        private void LiuLanBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = dialog.ShowDialog();
            // On cancel, path keeps its previous value.
            if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            else
            {
                string pathName = dialog.SelectedPath.Trim();
                // Turns backslashes into forward slashes and appends a slash, so C:\Apps becomes
                // C:/Apps/, ready for the file names SetPath appends.
                path = pathName.Replace("\\", "/")+"/";
                Position.Content = path;
            }
        }

        private void BackBTn_Click(object sender, RoutedEventArgs e)
        {
            // Restores the first download choice and hides the custom-location controls.
            FastDown1.Visibility = Visibility.Visible;
            NormalDown1.Visibility = Visibility.Visible;
            FastDown2.Visibility = Visibility.Collapsed;
            NormalDown2.Visibility = Visibility.Collapsed;

            Progressbar1.Visibility = Visibility.Collapsed;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Collapsed;
            Position.Visibility = Visibility.Collapsed;
            LiuLanBtn.Visibility = Visibility.Collapsed;
            StartBtn.Visibility = Visibility.Collapsed;
            DIYBtn.Visibility = Visibility.Visible;
            LiuLanFrame.Visibility = Visibility.Collapsed;

        }

        private void StarBtn2_Click(object sender, RoutedEventArgs e)
        {
            // Same layout switch and SetPath start as Button_Click.
            Progressbar1.Visibility = Visibility.Visible;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Collapsed;
            Position.Visibility = Visibility.Collapsed;
            LiuLanBtn.Visibility = Visibility.Collapsed;
            StartBtn.Visibility = Visibility.Collapsed;
            DIYBtn.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Visible;
            DownloadLabel.Visibility = Visibility.Visible;
            DownloadLabel.Content = "正在下载，请稍后";
            ThreadStart a = SetPath;
            Thread thread = new Thread(a);
            thread.Start();
        }

        private void ExitBtn_Click(object sender, RoutedEventArgs e)
        {
            // Environment.Exit ends the process immediately, so the Shutdown call on the next line
            // is never reached.
            Environment.Exit(Environment.ExitCode);
            System.Windows.Application.Current.Shutdown();
        }

        private void Window_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // Lets the window be dragged from any point pressed with the left button, which
            // DragMove requires to be down.
            DragMove();
        }

        private void OpenBtn_Click(object sender, RoutedEventArgs e)
        {
            // Starts the installed program through a desktop shortcut with this file name, then
            // shuts the installer down.
            Process.Start(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + @"\门店宝(公测版).lnk");
            System.Windows.Application.Current.Shutdown();
        }

        public string[] GetDotNetVersions()
        {
            // Goes from the system folder's parent to Microsoft.NET\Framework.
            DirectoryInfo dirWindowsDir = new DirectoryInfo(
                Environment.SystemDirectory + "\\..\\Microsoft.NET\\Framework");
            // Folder names such as v4.0.30319 match the pattern and are returned without the
            // leading v, for example 4.0.30319.
            DirectoryInfo[] dirRuntimeVersion = dirWindowsDir.GetDirectories("v?.?.*");//searchPattern ～返回可用.NET 框架版本
            ArrayList arrVersionNumber = new ArrayList();
            foreach (DirectoryInfo tempDir in dirRuntimeVersion)
            {
                arrVersionNumber.Add(tempDir.Name.Substring(1));
            }

            return arrVersionNumber.ToArray(typeof(string)) as string[];
        }



        

        private void Button_Click_2(object sender, RoutedEventArgs e)//版本安装
        {
            // Runs the bundled installers from a subfolder of path, one per click. The second
            // click also reveals OpenBtn.
            switch (step)
            {
                case 0:
                    Process.Start(path + "QUAROTRO/QUAROTRODesigner/Framework.net4.5.2.exe");
                    break;
                case 1:
                    Process.Start(path + "QUAROTRO/QUAROTRODesigner/2013package.exe");
                    OpenBtn.Visibility=Visibility.Visible;
                    break;
            }
            // step increments on every click, so clicks after the second run nothing.
            step++;
        }

        private void FastDown1_Click(object sender, RoutedEventArgs e)
        {           
          
            // Leaves isfast unchanged, so SetPath uses the thunder engine unless a NormalDown
            // button set it false earlier.
            FastDown1.Visibility = Visibility.Collapsed;
            NormalDown1.Visibility = Visibility.Collapsed;
            FastDown2.Visibility = Visibility.Collapsed;
            NormalDown2.Visibility = Visibility.Collapsed;
            Progressbar1.Visibility = Visibility.Visible;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Collapsed;
            Position.Visibility = Visibility.Collapsed;
            LiuLanBtn.Visibility = Visibility.Collapsed;
            StartBtn.Visibility = Visibility.Collapsed;
            DIYBtn.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Visible;
            DownloadLabel.Visibility = Visibility.Visible;
            Timelabel.Visibility = Visibility.Visible;
            DownloadLabel.Content = "正在下载，请稍后";
            ThreadStart a = SetPath;
            Thread thread = new Thread(a);
            thread.Start();
        }
        private void NormalDown1_Click(object sender, RoutedEventArgs e)
        {
            // Set before the thread starts, so SetPath takes the plain HTTP download.
            isfast = false;
            FastDown1.Visibility = Visibility.Collapsed;
            NormalDown1.Visibility = Visibility.Collapsed;
            FastDown2.Visibility = Visibility.Collapsed;
            NormalDown2.Visibility = Visibility.Collapsed;
            Progressbar1.Visibility = Visibility.Visible;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Collapsed;
            Position.Visibility = Visibility.Collapsed;
            LiuLanBtn.Visibility = Visibility.Collapsed;
            StartBtn.Visibility = Visibility.Collapsed;
            DIYBtn.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Visible;
            DownloadLabel.Visibility = Visibility.Visible;
            Timelabel.Visibility = Visibility.Visible;
            DownloadLabel.Content = "正在下载，请稍后";
            ThreadStart a = SetPath;
            Thread thread = new Thread(a);
            thread.Start();
        }
        private void FastDown2_Click(object sender, RoutedEventArgs e)
        {
            // Same as FastDown1_Click, and also hides the folder frame shown by the
            // custom-location view.
            FastDown1.Visibility = Visibility.Collapsed;
            NormalDown1.Visibility = Visibility.Collapsed;
            FastDown2.Visibility = Visibility.Collapsed;
            NormalDown2.Visibility = Visibility.Collapsed;
            Progressbar1.Visibility = Visibility.Visible;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Collapsed;
            Position.Visibility = Visibility.Collapsed;
            LiuLanBtn.Visibility = Visibility.Collapsed;
            StartBtn.Visibility = Visibility.Collapsed;
            DIYBtn.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Visible;
            LiuLanFrame.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Visible;
            Timelabel.Visibility = Visibility.Visible;
            DownloadLabel.Content = "正在下载，请稍后";
            ThreadStart a = SetPath;
            Thread thread = new Thread(a);
            thread.Start();
        }
        private void NormalDown2_Click(object sender, RoutedEventArgs e)
        {
            // Set before the thread starts, so this custom-location path also uses the plain HTTP
            // download.
            isfast = false;
            FastDown1.Visibility = Visibility.Collapsed;
            NormalDown1.Visibility = Visibility.Collapsed;
            FastDown2.Visibility = Visibility.Collapsed;
            NormalDown2.Visibility = Visibility.Collapsed;
            Progressbar1.Visibility = Visibility.Visible;
            StarBtn2.Visibility = Visibility.Collapsed;
            BackBTn.Visibility = Visibility.Collapsed;
            Label1.Visibility = Visibility.Collapsed;
            Position.Visibility = Visibility.Collapsed;
            LiuLanBtn.Visibility = Visibility.Collapsed;
            StartBtn.Visibility = Visibility.Collapsed;
            DIYBtn.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Visible;
            LiuLanFrame.Visibility = Visibility.Collapsed;
            DownloadLabel.Visibility = Visibility.Visible;
            DownloadLabel.Content = "正在下载，请稍后";
            Timelabel.Visibility = Visibility.Visible;
            ThreadStart a = SetPath;
            Thread thread = new Thread(a);
            thread.Start();
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {

        }

        private void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
    }
}
