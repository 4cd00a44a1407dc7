/*
 * Holds process-wide state shared by the windows and worker threads: window references, thread
 * handles, login state and settings loaded from the registry. IsWorking checks the thread handles
 * in a fixed priority to decide whether a new task may start. A DES provider and key encrypt the
 * stored login password; ReadEnvironmentInfo must set the shared provider's key before DecryptData
 * can read values written by EncryptData. The message box helpers log any detail text through
 * SaveExceptionMessage and fall back to the main window's dispatcher when shown from another
 * thread.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using NCafePost;
using NCafePost.Model;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using Tools;
using NCafePost.WindowView;

namespace NCafePost
{
    public class Module_Main
    {
        #region 공용 변수 영역

        // 공용 윈도우간 컨트롤
        public static Window _MainWindow { get; set; } = null;
        public static Window _SubWindow { get; set; } = null;
        public static Window _ExtendWindow { get; set; } = null;

        // 제품명과 경로
        public static readonly string ProductName = "카페자동등록기";
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER used by ReadEnvironmentInfo through
        /// Module_Registry.
        /// </summary>
        public static readonly string REGPATH = @"Software\Ralletra\" + ProductName;

        public static EnvironmentInfoType EnvironmentInfo = new EnvironmentInfoType();
        public static string StartupPath { get; set; } = System.Windows.Forms.Application.StartupPath;

        public static DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        /// <summary>
        /// These 8 bytes serve as both DES key and IV, matching DES's 8-byte key and block size.
        /// </summary>
        public static byte[] DESKey = ASCIIEncoding.ASCII.GetBytes("ABCDEFGH");

        // 메시지  박스
        public static bool MessageBox = false;

        // 로그인 상태
        public static bool IsLogin = false;
        #endregion
        #region 쓰레드 영역
        // 메인 스레드
        public static System.Threading.Thread Main_thr = null;

        // 1시간 스레드
        public static Thread First_thr = null;

        // 인증 스레드
        public static Thread Cert_thr = null;

        // 그래프 스레드
        public static Thread thr_Graph = null;

        // 엑셀 스레드
        public static Thread thr_Excel = null;

        // 시간 예약 스레드
        public static Thread Time_thr = null;

        // 파일 스레드
        public static Thread Thr_File = null;

        public static bool IsUsing_Tethering = false;

        // 로그인시 반환 코드
        public static string Memcode = "-1";


        #endregion

        #region 윈도우 관련 로직


        /// <summary>
        /// The sub and extend windows are closed through their own dispatchers so this can be
        /// called from a worker thread; the main window is only hidden, not closed. Clearing the
        /// static references lets later code treat those windows as gone.
        /// </summary>
        public static void WindowClose(Window window)
        {
            if (window != null)
            {
                if (window != _MainWindow)
                {
                    if (window == _SubWindow)
                        _SubWindow.Dispatcher.Invoke(new Action(() => { window.Close(); }));

                    if (window == _ExtendWindow)
                        _ExtendWindow.Dispatcher.Invoke(new Action(() => { window.Close(); }));
                }
            }

            if (window == _MainWindow)
            {
                _MainWindow.Hide();
                System.Diagnostics.Debug.WriteLine("WindowClose_MainWindow.WindowState::" + _MainWindow.WindowState);
            }

            if (window == _SubWindow)
            {
                _SubWindow = null;
            }

            if (window == _ExtendWindow)
            {
                _ExtendWindow = null;
            }
        }

        public static void WindowMiniMize(Window window)
        {
            window.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Returns true when a task must not start, showing the reason for the first match in
        /// order: main, graph, first, cert, then time thread, then login. V == 2 suppresses the
        /// graph message, and the login check only runs when V == 1; thr_Excel and Thr_File are not
        /// consulted.
        /// </summary>
        public static bool IsWorking(int V = 1)
        {
            if (Main_thr != null && Main_thr.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }
            else if (thr_Graph != null && thr_Graph.IsAlive)
            {
                if (V != 2)
                    ShowMessageBox("", "작업 중입니다.");
                return true;
            }
            else if (First_thr != null && First_thr.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }
            else if (Cert_thr != null && Cert_thr.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }
            else if (Time_thr != null && Time_thr.IsAlive)
            {
                ShowMessageBox("", "현재 예약 대기중인 스케줄이 있습니다.");
                return true;
            }
            else if (!IsLogin && V == 1)
            {
                ShowMessageBox("", "로그인 후 이용해주세요.");
                return true;
            }
            return false;
        }

        #endregion

        #region 암호화 / 복호화 메서드

        //암호화
        public static string EncryptData(string Data)
        {
            // 입력한 값이 없으면 종료
            if (Data.Length == 0) { return ""; }

            // Null input throws before this try because of the length check above; an empty string
            // returns "".
            try
            {
                //키 생성
                DESCryptoServiceProvider desProvider = new DESCryptoServiceProvider();
                // 메모리 할당
                MemoryStream memStream = new MemoryStream();
                // 암호화 서비스 제공자로 부터 암호화 개체 얻기
                ICryptoTransform transform = desProvider.CreateEncryptor(Module_Main.DESKey, Module_Main.DESKey);
                // 메모리스트림 형태로 암호화 스트림으로 변환
                CryptoStream crptStream = new CryptoStream(memStream, transform, CryptoStreamMode.Write);
                // 바이트로 변환
                byte[] data = Encoding.UTF8.GetBytes(Data);
                // 쓰기
                crptStream.Write(data, 0, data.Length);
                // 버퍼 비우기
                crptStream.FlushFinalBlock();
                // 암호화 스트림 닫기
                crptStream.Dispose();
                // 암호화된 바이트열을 Base64 문자열로 반환
                return Convert.ToBase64String(memStream.ToArray());
            }
            catch (Exception ex)
            {
                // On failure the exception text is logged through ShowMessageBox and "" is
                // returned, the same value empty input gives.
                Module_Main.ShowMessageBox("ImageCreator", "데이터 암호화중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", ex.ToString());
                return "";
            }
        }

        //복호화
        public static string DecryptData(string Data)
        {
            // 입력한 값이 없으면 종료
            if (Data.Length == 0) { return ""; }

            // Uses the shared DES provider, so its Key and IV must already be set to DESKey as
            // ReadEnvironmentInfo does; otherwise decryption fails and "" is returned.
            try
            {
                // 메모리 할당
                MemoryStream memStream = new MemoryStream();
                // 메모리스트림 형태로 복호화 스트림으로 변환
                CryptoStream crptStream = new CryptoStream(memStream, DES.CreateDecryptor(), CryptoStreamMode.Write);
                // 바이트로 변환
                byte[] data = Convert.FromBase64String(Data);
                // 쓰기
                crptStream.Write(data, 0, data.Length);
                // 버퍼 비우기
                crptStream.FlushFinalBlock();
                // 암호화 스트림 닫기
                crptStream.Dispose();
                // 바이트열을 유니코드 문자열로 변환
                return Encoding.UTF8.GetString(memStream.GetBuffer()).Replace("\0", "");
            }
            catch (Exception ex)
            {
                Module_Main.ShowMessageBox("ImageCreator", "데이터 복호화중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Builds an identifier from the C: volume serial followed by the machine UUID; any failure
        /// is logged and an empty string is returned.
        /// </summary>
        public static string GetHdd()
        {
            try
            {
                ManagementObject managementObject = new ManagementObject("win32_logicaldisk.deviceid=\"C:\"");
                managementObject.Get();
                return managementObject["VolumeSerialNumber"].ToString() + GetUUID();
            }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
                return string.Empty;
            }
        }

        public static string GetUUID()
        {
            try
            {
                Process process = new Process();
                ProcessStartInfo info = new ProcessStartInfo();

                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.FileName = "CMD.exe";
                info.Arguments = "/C wmic csproduct get UUID";
                info.CreateNoWindow = true;
                process.StartInfo = info;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();

                // Output is read after the exit wait; the header word "UUID", dashes and
                // whitespace are removed, e.g. "UUID\r\n12AB-34CD" becomes "12AB34CD".
                process.WaitForExit();

                string results = process.StandardOutput.ReadToEnd().Trim().Replace("UUID", "").Trim().Replace("-", "").Trim();

                return results;
            }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
                return string.Empty;
            }
        }

        #endregion

        #region 인증 로직 - 중복 로그인 확인, CPU, 보드의 제조시리얼

        public static bool GetOverlapStatus()
        {
            try
            {
                var procByName = Process.GetProcessesByName(System.Windows.Forms.Application.ProductName);
                // The running instance counts itself, so more than one process with the product
                // name means another copy is open. Errors return true and are treated as a
                // duplicate.
                if (procByName.GetLength(0) > 1)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
                return true;
            }
        }
        #endregion

        #region 레지스트리 작성 및 읽기

        public static void ReadEnvironmentInfo()
        {
            try
            {
                // ReadRegKey writes the default when a value is missing, so the first run creates
                // these entries. Boolean.Parse on the stored text throws for anything other than
                // true or false.
                EnvironmentInfo.LoginIDSaveFlag = Boolean.Parse(Module_Registry.ReadRegKey(REGPATH, "LoginIDSaveFlag", true).ToString());
                EnvironmentInfo.AutoLogin = Boolean.Parse(Module_Registry.ReadRegKey(REGPATH, "AutoLogin", false).ToString());
                EnvironmentInfo.LoginIDSaveFlag = Boolean.Parse(Module_Registry.ReadRegKey(REGPATH, "LoginIDSaveFlag", true).ToString());

                // The key and IV must be set before the password is decrypted below. Any exception
                // in this method is swallowed, leaving later fields at their previous values.
                DES.Key = DESKey;
                DES.IV = DESKey;

                EnvironmentInfo.LoginID = (string)Module_Registry.ReadRegKey(REGPATH, "LoginID", "");
                EnvironmentInfo.LoginPassword = DecryptData((string)Module_Registry.ReadRegKey(REGPATH, "LoginPassword", ""));
            }
            catch (System.Exception)
            {
            }
        }

        #endregion

        #region 팝업 메시지 및 저장 메시지

        /// <summary>
        /// Detail text is saved to the exception log before showing. The owner is the given window,
        /// else the main window, else the box is centred on screen. ShowDialog blocks until the box
        /// is closed.
        /// </summary>
        public static void ShowMessageBox(string Title, string Prompt, string Data = null, Window OwnerWindow = null)
        {
            if (string.IsNullOrEmpty(Data) == false)
                SaveExceptionMessage(Data);
            try
            {
                Win_MessageBox winMessageBox = new Win_MessageBox();
                if (OwnerWindow != null)
                    winMessageBox.Owner = OwnerWindow;
                else if (_MainWindow != null)
                    winMessageBox.Owner = _MainWindow;
                else
                    winMessageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                if (string.IsNullOrEmpty(Title) == false)
                    winMessageBox.Title = Title;
                else
                    winMessageBox.Title = ProductName;

                if (string.IsNullOrEmpty(Title) == false)
                    winMessageBox.Label_Title.Content = Title;

                // Falls back to a fixed caption when neither a title nor the box's own label text
                // is set.
                if (string.IsNullOrEmpty(winMessageBox.Label_Title.Content.ToString()))
                    winMessageBox.Label_Title.Content = "카페회원수집기";

                winMessageBox.Description_Label1.Text = Prompt;
                winMessageBox.Topmost = true;
                winMessageBox.ShowDialog();
            }
            catch
            {
                // Creating the window off the UI thread throws, so the same box is rebuilt and
                // shown on the main window's dispatcher.
                _MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    Win_MessageBox winMessageBox = new Win_MessageBox();
                    if (OwnerWindow != null)
                        winMessageBox.Owner = OwnerWindow;
                    else if (_MainWindow != null)
                        winMessageBox.Owner = _MainWindow;
                    else
                        winMessageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                    if (string.IsNullOrEmpty(Title) == false)
                        winMessageBox.Title = Title;
                    else
                        winMessageBox.Title = ProductName;

                    if (string.IsNullOrEmpty(Title) == false)
                        winMessageBox.Label_Title.Content = Title;

                    if (string.IsNullOrEmpty(winMessageBox.Label_Title.Content.ToString()))
                        winMessageBox.Label_Title.Content = "카페회원수집기";

                    winMessageBox.Description_Label1.Text = Prompt;
                    winMessageBox.Topmost = true;
                    winMessageBox.ShowDialog();
                }));
            }
        }

        /// <summary>
        /// Uses the same owner and title rules as ShowMessageBox; the user's choice is not returned
        /// from this method.
        /// </summary>
        public static void ShowMessageBoxYesNo(string Title, string Prompt, string Data = null, Window OwnerWindow = null)
        {
            if (string.IsNullOrEmpty(Data) == false)
                SaveExceptionMessage(Data);
            try
            {
                Win_MessageYesNoBox winMessageBox = new Win_MessageYesNoBox();
                if (OwnerWindow != null)
                    winMessageBox.Owner = OwnerWindow;
                else if (_MainWindow != null)
                    winMessageBox.Owner = _MainWindow;
                else
                    winMessageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                if (string.IsNullOrEmpty(Title) == false)
                    winMessageBox.Title = Title;
                else
                    winMessageBox.Title = ProductName;

                if (string.IsNullOrEmpty(Title) == false)
                    winMessageBox.Label_Title.Content = Title;

                if (string.IsNullOrEmpty(winMessageBox.Label_Title.Content.ToString()))
                    winMessageBox.Label_Title.Content = "카페회원수집기";

                winMessageBox.Description_Label1.Text = Prompt;
                winMessageBox.Topmost = true;
                winMessageBox.ShowDialog();
            }
            catch
            {
                // The fallback shows only the prompt in a Windows Forms message box, without the
                // title.
                _MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.Forms.MessageBox.Show(Prompt);
                }));
            }
        }

        public static void SaveExceptionMessage(string text)
        {
            try
            {
                System.Diagnostics.Debug.WriteLine("SaveExceptionMessage::" + text);
                // Files are named to the second, so two messages in the same second overwrite each
                // other. If the Exception folder does not exist, the write throws and nothing is
                // saved.
                File.WriteAllBytes(StartupPath + "\\Exception\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt", Encoding.UTF8.GetBytes(text));
            }
            catch
            { }
        }
        #endregion
    }
}
