/*
 * Runs a self-updating launcher whose mode comes from the first argument. With no argument or
 * PROMPT, it loads the client config and asks for a service root when none is stored or prompting
 * was asked for. It then downloads every changed client file while a progress monitor shows each
 * step, and rewrites the Execute program entries in the config. If the running executable itself
 * was updated, a renamed copy is started with KAC, which replaces the original and relaunches it
 * with KAR. Otherwise, or at the end of that chain, AQAPM.EXE is started.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.IO;
using System.Diagnostics;

using QuaveNex;
using Microsoft.Win32;
using System.Net;

namespace QuaveNex
{
    static class Program
    {
        /// <summary>
        /// Created in RunNormal before SetupClient runs, because SetupClient reports each file on
        /// this form.
        /// </summary>
        static ABNaM020 prgMonitor;
        // 프로그램 재시작(자동업데이트)을 위한 필드
        static bool restartFlag = false;        //재시작 플래그
        /// <summary>
        /// Both are set only by DownloadClientSetupFile when the file it copies has the running
        /// module's name. RunNormal reads them to choose between restarting through the copy and
        /// launching AQAPM.EXE.
        /// </summary>
        static string restartPgmName = "";      //재시작 프로그램명(파일명


        /// <summary>
        /// 컴포넌트 업데이트
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            string RunMode = "";

            int PID = 0;

            // 실행인수가 없는경우 
            if (Args.Length == 0)
            {
                // With no arguments the launcher takes the full update path.
                RunMode = "NORMAL";
            }
            // 실행모드 판단 
            // kac(pid):Kill and Copy and Execute 
            // kar(pid):Kill and Run 
            else
            {
                string arg = Args[0];
                // This tests whether the argument occurs inside the text "PROMPT", not whether the
                // two are equal.
                if ("PROMPT".IndexOf(arg) > -1)
                {
                    RunMode = "PROMPT";
                }

                // Only the first three characters are compared, so the argument must be at least
                // three characters long.
                if ("KAC;KAR".IndexOf(arg.Substring(0, 3)) > -1)
                {

                    int x = arg.IndexOf('(');
                    int y = arg.IndexOf(')');

                    // For "KAC(1234)": x is 3 and y is 8, so RunMode is "KAC" and the id text is
                    // Substring(4, 4) = "1234". Int32.Parse throws if the text between the
                    // brackets is not a number.
                    RunMode = arg.Substring(0, x);
                    string spid = arg.Substring(x + 1, y - x - 1);
                    PID = Int32.Parse(spid);
                }
            }

            //-------------------
            if ("NORMAL;PROMPT".IndexOf(RunMode) > -1)
            {
                // The normal and prompt modes end here and never reach the KAC and KAR branches.
                RunNormal(RunMode);
                Application.Exit();
                return;
            }

            // ----------------
            // lpStep
            //100.010		실행파일 덮어쓰기
            //100.020		자체 재기동
            //200			실행
            string lpStep = "";
            // Runs inside the renamed copy. It ends the original launcher, overwrites the original
            // file with itself, then starts the original again in KAR mode.
            if ("KAC".IndexOf(RunMode) > -1)
            {
                try
                {
                    //100.000
                    Process prc = Process.GetProcessById(PID);

                    //원파일 경로 정보 수집
                    string TargetFile = prc.MainModule.FileName;
                    string TargetName = System.IO.Path.GetFileName(TargetFile);

                    //사용중인 실행파일 종료
                    prc.Kill();
                    // Waiting for exit and the one-second pause below give the original process
                    // time to release its executable before the copy overwrites it.
                    prc.WaitForExit();

                    //100.010
                    Thread.Sleep(1000);

                    //현재세션정보
                    Process currentPrc = Process.GetCurrentProcess();

                    //복사본으로 원 파일 대체 
                    lpStep = "100.010";
                    // Overwrites the original file with this running copy, which holds the newly
                    // downloaded content.
                    System.IO.File.Copy(currentPrc.MainModule.FileName, TargetFile, true);

                    //100.020
                    lpStep = "100.020";
                    // ExecuteProgram waits by default, so the copy stays blocked here until the
                    // relaunched original kills it in its KAR branch.
                    ExecuteProgram(TargetName, string.Format("KAR({0})", currentPrc.Id));

                }
                catch (Exception ex)
                {
                    // The caption names the step that failed, 100.010 for the copy and 100.020 for
                    // the relaunch, so a failure can be traced.
                    System.Windows.Forms.MessageBox.Show("ERROR:" + ex.Message, "AQABN:STEP100/" + lpStep, MessageBoxButtons.OK);
                    Application.Exit();
                }
            }

            // Runs in the restored original. It kills the copy that started it, then hands control
            // to AQAPM.EXE without waiting.
            if ("KAR".IndexOf(RunMode) > -1)
            {
                try
                {
                    Process prc = Process.GetProcessById(PID);

                    prc.Kill();
                    prc.WaitForExit();

                    //업무 실행
                    ShellExecute("AQAPM.EXE", "", false);

                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("ERROR:" + ex.Message, "AQABN:STEP200", MessageBoxButtons.OK);
                    Application.Exit();
                }

            }

        }

        static void RunNormal(string RunMode)
        {
            // When the client config cannot be loaded, the app exits before any window is shown.
            bool blnSetup = Cfghelper.LoadClientConfig();
            if (!blnSetup) { System.Windows.Forms.Application.Exit(); return; }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //ServiceRoot정보를 말고 있는 client.config정보 변경
            string ServiceRoot = Cfghelper.GetNodeVal("QuaveNex/Services/ServiceRoot", "RUN");

            AQAPPINFO appInfo = new AQAPPINFO();
            // appInfo is shared with the setup dialog, which may write a new ServiceRoot into it.
            appInfo.ServiceRoot = ServiceRoot;

            // 환경설정이 필요한경우(설정정보가 없거나 Prompt 실행모드)
            if (!string.IsNullOrEmpty(ServiceRoot) && RunMode != "PROMPT")
            {
            }
            else
            {
                // 실행환경설정
                frmABNaM010 appstart = new frmABNaM010(appInfo);
                appstart.FormBorderStyle = FormBorderStyle.FixedSingle;
                // Cancelling the setup dialog ends the program, so no update runs without a
                // service root.
                if (appstart.ShowDialog() != DialogResult.OK) { Application.Exit(); return; }
            }

            // 진행상태모니터 시작
            prgMonitor = new ABNaM020();
            prgMonitor.SetWorkingInit();
            prgMonitor.Show();
            // DoEvents lets the monitor paint before the blocking download work begins.
            Application.DoEvents();

            //1. Physical Server에서 Client Program 실행에 필요한 Config정보 Load & Open
            Cfghelper.SetNodeVal("QuaveNex/Services/ServiceRoot", "RUN", appInfo.ServiceRoot);
            // The chosen root is saved back to client.config, so the next normal run can skip the
            // dialog.
            Cfghelper.SaveClientConfig();
            ShelperEx.ServiceRoot   = appInfo.ServiceRoot;
            // This must happen before any APPCFG_PXY is built, because its field initializer
            // copies ShelperEx.SVCPath when the object is constructed.
            ShelperEx.SVCPath       = appInfo.ServiceRoot + @"/SVC";

            //2. Client Program 운영을 위한 File Group download & update
            bool blnSuccess = SetupClient();

            //3. Working Log
            prgMonitor.SetWorkingLog("COMPLETED!");
            // Holds the COMPLETED message on screen for two seconds before the monitor closes.
            Thread.Sleep(2000);
            prgMonitor.Hide();
            prgMonitor.Close();
            Application.DoEvents();

            //4. Post Work
            if (blnSuccess)
            {
                //4.1 업무실행정보 업데이트 
                SetAppFiles();

                //4.2 실행파일 업데이트 여부 판단 후 실행
                string PID = Process.GetCurrentProcess().Id.ToString();
                // restartFlag means the running executable was replaced by a "_" copy. The copy is
                // started with this process id so that it can kill this process and take over.
                if (restartFlag)
                {
                    ExecuteProgram(restartPgmName, "KAC(" + PID + ")");
                }
                else
                {
                    // Without a restart, AQAPM.EXE is started through cmd with this process's id
                    // in a KILL(...) argument, and this process does not wait for it.
                    ShellExecute("AQAPM.EXE", "KILL(" + PID + ")", false);
                }
            }
        }

        /// <summary>
        /// executes a given file and blocks until the opened application  closes!
        /// with pgmname: aa/xx.exe (full name)
        /// arguments   : parameter info
        /// waitForExit : process end flag
        /// </summary>
        static void ExecuteProgram(string pgmname, string arguments, bool waitForExit = true)
        {
            try
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(pgmname);
                // Starts the file directly, without the shell. By default the caller blocks until
                // the started program exits.
                processStartInfo.UseShellExecute = false;
                processStartInfo.Arguments = arguments;
                Process process = new Process();
                process.StartInfo = processStartInfo;
                process.Start();
                if (waitForExit) process.WaitForExit();
            }
            catch (Exception ex)
            {
                // Start failures are shown in a message box and not passed on, so callers carry on
                // as if the program had started.
                MessageBox.Show(ex.Message, "AQUA ERROR", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// executes shell command!
        ///  - pgmname     - AA.bat or XX.exe
        ///  - arguments   - parameter info
        ///  - waitForExit - process end flag
        /// </summary>
        /// <param name="pgmname"></param>
        /// <param name="arguments"></param>
        /// <param name="waitForExit"></param>
        static void ShellExecute(string pgmname, string arguments, bool waitForExit = true)
        {
            try
            {
                // Runs the command through cmd.exe /C in a hidden window, so batch files as well
                // as executables can be passed.
                ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd.exe");
                processStartInfo.UseShellExecute = true;
                processStartInfo.CreateNoWindow = true;
                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processStartInfo.LoadUserProfile = true;
                // The name and the arguments are joined with a space, unquoted, into one command
                // line.
                processStartInfo.Arguments = "/C " + pgmname + " " + arguments;

                Process process = new Process();
                process.StartInfo = processStartInfo;
                process.Start();
                if (waitForExit) process.WaitForExit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "AQUA ERROR:ShellExecute", MessageBoxButtons.OK);
            }
        }

        #region Client Application Setup Method
        /// <summary>
        /// Client File Download & Install
        /// </summary>
        static bool SetupClient()
        {
            //1. Client Application 실행화일 업데이트 정보확인
            APPCFG_PXY objAppCfg = new APPCFG_PXY();
            // The proxy is created here, after RunNormal has set SVCPath, so calls go to the
            // configured service root.
            AQ_SVCRCV objResult = objAppCfg.GetClientSetupFiles();

            //1.2 공통 화일 다운로드 중 오류 판단 
            if (objResult.IsError)
            {
                System.Windows.Forms.MessageBox.Show(objResult.MessageText, "AQUA ERROR", MessageBoxButtons.OK);
                return false;
            }

            //1.3 파일업데이트 대상 정보
            DataTable dt = objResult.ResultSet;
            // Each row describes one file, and the monitor's bar advances one step per row,
            // whether that file was updated, unchanged or failed.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                //1.3.1 실행환경
                string _ROOT      = System.Environment.CurrentDirectory;
                string _FILENAME  = dt.Rows[i]["Filename"].ToString();
                // A leading backslash is trimmed so that Path.Combine treats the setup path as
                // relative to the current directory and not as rooted.
                string _FILEPATH  = dt.Rows[i]["FileSetupPath"].ToString().TrimStart('\\');
                string _FILESRC   = dt.Rows[i]["FileServicePath"].ToString();
                string _NEWVER    = dt.Rows[i]["LastMaintDate"].ToString();
                // The local version is the file's last-write time in ticks, or null when the file
                // is missing. A missing file therefore always triggers a download.
                string _OLDVER    = GetLastMaintDate(Path.Combine(_ROOT, _FILEPATH), _FILENAME);

                //1.3.2 업데이트 버전주 판단 
                if (String.IsNullOrEmpty(_OLDVER) || _NEWVER != _OLDVER)
                {
                    // Files download when missing or when the server's LastMaintDate text differs
                    // from the local tick value.
                    if (DownloadClientSetupFile(_FILESRC, _FILENAME, System.IO.Path.Combine(_ROOT, _FILEPATH)))
                    {
                        prgMonitor.SetWorkingLog(dt.Rows.Count, i + 1, _FILENAME, "UPDATED!");
                    }
                    else
                    {
                        prgMonitor.SetWorkingLog(dt.Rows.Count, i + 1, "** ERROR **", "");
                    }

                }
                else
                {
                    prgMonitor.SetWorkingLog(dt.Rows.Count, i + 1, _FILENAME, "NONE!");
                }

            }


            // Reached after all rows, whatever the outcome of each single download.
            return true;
        }

        static void SetAppFiles()
        {
            //1.1 Client Application 실행화일 업데이트 정보확인
            APPCFG_PXY objAppCfg = new APPCFG_PXY();
            // On a service error the method returns without touching the config, so the existing
            // execute list stays as it was.
            AQ_SVCRCV objResult = objAppCfg.GetAppFiles();

            //1.2 공통 화일 다운로드 중 오류 판단 
            if (objResult.IsError) { return; }

            // Called once before the loop, so the Execute section is rebuilt from this result set.
            Cfghelper.InitializeExecuteList();
            DataTable dt = objResult.ResultSet;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string _key         = dt.Rows[i]["key"].ToString();
                string _Enable      = dt.Rows[i]["Enable"].ToString();
                string _NodeValue   = dt.Rows[i]["NodeValue"].ToString();

                // Each row becomes a Program element with key and Enable attributes and its
                // NodeValue as text, added under QuaveNex/Execute.
                var oNode   = Cfghelper.NewNode("Program");
                var oElm    = (System.Xml.XmlElement)oNode;

                oElm.SetAttribute("key", _key);
                oElm.SetAttribute("Enable", _Enable);
                oNode.InnerText = _NodeValue;

                Cfghelper.AddNode("QuaveNex/Execute", oNode);
            }
            //client.config 파일저장 
            Cfghelper.SaveClientConfig();
        }

        /// <summary>
        /// 파일 업데이트 일시 정보
        ///  - file path : 파일 경로  
        ///  - file      : 파일 명 
        /// </summary>
        /// <param name="path"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        static string GetLastMaintDate(string path, string file)
        {
            string filePath = Path.Combine(path, file);
            string res      = null;
            if (File.Exists(filePath))
            {
                // Ticks are returned as decimal text so they can be compared with the server's
                // LastMaintDate string.
                res = File.GetLastWriteTime(filePath).Ticks.ToString();
            }

            return res;
        }
        /// <summary>
        /// 클라이언트 설치파일 다운로드
        /// </summary>
        static bool DownloadClientSetupFile(string filePath, string fileName, string SetupPath)
        {
            string strPath  = System.Environment.CurrentDirectory;

            // 파일명은 경로를 포함할 수 없고, 설치 폴더는 실행 폴더 하위여야 함
            if (!IsPlainFileName(fileName) || !IsUnderRoot(strPath, SetupPath))
            {
                // Rejects file names that carry any path part, and setup folders that resolve
                // outside the current directory, before any folder is created or download made.
                return false;
            }

            // 다운로드 폴더 정보 확인 후 생성
            var extPath     = Path.Combine(strPath, "DownLoadFolder");
            if (!Directory.Exists(extPath))
            { Directory.CreateDirectory(extPath); }

            // 설치 폴더 확인 후 생성
            if (!Directory.Exists(SetupPath))
            { Directory.CreateDirectory(SetupPath); }

            //1. 다운로드 경로 
            string strUrl   = ShelperEx.ServiceRoot + @"/HDL/AQFileDownLoadHandler.ashx";
            // The file path and name are appended to the query string as they are.
            strUrl         += "?REQCMD=GetClientSetupFile";
            strUrl         += "&FILEPATH=" + filePath;
            strUrl         += "&FILENAME=" + fileName;
            Uri uri         = new Uri(strUrl);

            // 지정한 경로에 다운로드
            WebClient client = new WebClient();
            try
            {
                //2. 다운로드 폴더에 파일 생성(기존파일 삭제후)
                string fullFileNameEx   = Path.Combine(extPath, fileName);
                // The file first goes to DownLoadFolder. The setup folder is only written after
                // the download succeeds.
                client.DownloadFile(uri, fullFileNameEx);

                // 원본파일 버전관리를 위한 Header 파일버전정보 획득
                string FileVersion      = client.ResponseHeaders.GetValues("File-Version")[0];

                //3. 원본파일 이동 기본은 복사
                string fullFileName     = Path.Combine(SetupPath, fileName);

                // The running executable cannot overwrite itself. When the download has its name,
                // a copy is written beside it and marked for restart.
                if (Process.GetCurrentProcess().MainModule.ModuleName.ToLower() == fileName.ToLower())
                {
                    string tempFileName = Path.GetFileNameWithoutExtension(fullFileName);
                    // Path.GetExtension keeps the dot, so "QuaveNex.exe" becomes "QuaveNex_.exe".
                    tempFileName        = tempFileName + "_" + Path.GetExtension(fullFileName);

                    fullFileName        = Path.Combine(SetupPath, tempFileName);
                    restartFlag         = true;
                    // Only the bare file name is kept for the later restart.
                    restartPgmName      = tempFileName;
                }

                System.IO.File.Copy(fullFileNameEx, fullFileName, true);
                // The File-Version header is read as a tick count and stamped on the file's write
                // time, so GetLastMaintDate returns that same number on the next run. A missing or
                // non-numeric header throws and is caught, returning false.
                System.IO.File.SetLastWriteTime(fullFileName, new System.DateTime(Int64.Parse(FileVersion)));

                // 다운로드 폴더 파일 삭제 
                System.IO.File.Delete(fullFileNameEx);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR:DownloadClientSetupFile()", MessageBoxButtons.OK);
                return false;
            }
            finally
            {
                // The WebClient is disposed on both the success path and the failure path.
                client.Dispose();
            }
        }

        private static bool IsPlainFileName(string fileName)
        {
            // Empty names and the "." and ".." entries are rejected outright.
            if (String.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..") return false;
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) > -1) return false;
            // Passes only when Path.GetFileName leaves the name unchanged, so "sub\a.dll" fails.
            return Path.GetFileName(fileName) == fileName;
        }

        private static bool IsUnderRoot(string root, string path)
        {
            try
            {
                char[] seps = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
                // Both paths are made absolute and end with exactly one separator. This way
                // "C:\App2" does not count as under "C:\App", while the root itself does.
                string fullRoot = Path.GetFullPath(root).TrimEnd(seps) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path).TrimEnd(seps) + Path.DirectorySeparatorChar;
                // The prefix test ignores case, as Windows paths do.
                return fullPath.StartsWith(fullRoot, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any path that GetFullPath rejects counts as outside the root.
                return false;
            }
        }

        #endregion
    }
}
