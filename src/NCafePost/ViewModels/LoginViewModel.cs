/*
 * Drives the login page and the login itself. The user's ID and password, or the saved ones when
 * auto-login is on, are checked for blanks. A background thread then shows the loading page, waits
 * about five seconds and sends the credentials with a hardware id to the remote service. It reads
 * the JSON reply and either opens the account page or returns to the login page with a message.
 * The expiry and remaining-period results are kept in static fields. Initialize is called by the
 * main window model each time page 0 is shown.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NCafePost.Common;
using NCafePost.Model;
using NCafePost.ViewModels;
using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Input;

using System.Xml;

namespace NCafePost.ViewModels
{
    /// <summary> 로그인 화면 </summary>
    public class LoginViewModel : ObservableObject, IPageViewModel
    {
        /// <summary>
        /// Owner model, used to switch pages through VisibleIDX and to toggle the side grid.
        /// </summary>
        private MainWindowModel _mainWindowModel;

        /// <summary>
        /// Thread running Login(); IsAliveLoadWorker checks it so a second login is not started
        /// beside a running one.
        /// </summary>
        public Thread LoadWorker = null;
        private Thread Thr_Search = null;
        public string Name
        {
            get
            {
                return "LoginViewModel";
            }
        }

        /// <summary> 최초 로그인 여부 </summary>
        public bool IsInitialize { get; set; } = false;

        #region 생성자

        /// <summary>
        /// The IsAutoLogin setter writes back to EnvironmentInfo, so this assignment also rewrites
        /// the same value into the settings. The settings must be read before this constructor
        /// runs.
        /// </summary>
        public LoginViewModel(MainWindowModel mainWindowModel)
        {
            _mainWindowModel = mainWindowModel;

            this.IsAutoLogin = Module_Main.EnvironmentInfo.AutoLogin;
        }
        #endregion

        #region 바인딩 속성
        private string _UserID = string.Empty;
        private string _UserPW = string.Empty;

        public string UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                _UserID = value;
                OnPropertyChanged("UserID");
            }
        }

        public string UserPW { get => _UserPW; set { _UserPW = value; OnPropertyChanged("UserPW"); } }

        private bool _IsLoadVisible = false;

        public bool IsLoadVisible { get => _IsLoadVisible; set { _IsLoadVisible = value; OnPropertyChanged("IsLoadVisible"); } }

        private bool _IsAutoLogin = false;

        /// <summary>
        /// Writes straight through to the stored setting, so toggling auto-login takes effect at
        /// once. Initialize and Login read the setting, not this field.
        /// </summary>
        public bool IsAutoLogin { get => _IsAutoLogin; set { _IsAutoLogin = value; Module_Main.EnvironmentInfo.AutoLogin = _IsAutoLogin; OnPropertyChanged("IsAutoLogin"); } }
        #endregion

        #region 명령
        private ICommand _UserLoginCommand;
        private ICommand _UserSignCommand;
        private ICommand _FindAccountCommand;

        /// <summary> 사용자 로그인 버튼 명령 </summary>
        public ICommand UserLoginCommand
        {
            get
            {
                if (_UserLoginCommand == null)
                {
                    _UserLoginCommand = new RelayCommand(param => this.LoginCommand());
                }
                return _UserLoginCommand;
            }
        }

        /// <summary> 회원가입 버튼 명령  </summary>
        public ICommand UserSignCommand
        {
            get
            {
                if (_UserSignCommand == null)
                {
                    // Index 4 is the sign-up page, fifth in the main model's page list.
                    _UserSignCommand = new RelayCommand(param => _mainWindowModel.VisibleIDX = 4);
                }
                return _UserSignCommand;
            }

        }

        /// <summary> 계정 찾기  </summary>
        public ICommand FindAccountCommand
        {
            get
            {
                if (_FindAccountCommand == null)
                {
                    // Index 5 is the account-recovery page, sixth in the main model's page list.
                    _FindAccountCommand = new RelayCommand(param => _mainWindowModel.VisibleIDX = 5);
                }
                return _FindAccountCommand;
            }

        }

        #endregion

        #region 메서드

        /// <summary> 로드 스레드의 구동 상태 체크 </summary>
        /// <returns>구동중 : true / 정지 : false</returns>
        public bool IsAliveLoadWorker()
        {
            if (this.LoadWorker != null && this.LoadWorker.IsAlive) return true;

            return false;
        }

        /// <summary>
        /// Does its work once. If a login thread is still alive, it only shows a wait message and
        /// leaves IsInitialize false, so the next visit to page 0 retries. With auto-login on, a
        /// missing saved ID or password also returns before IsInitialize is set.
        /// </summary>
        public void Initialize()
        {
            if (!IsInitialize)
            {
                if (IsAliveLoadWorker())
                {
                    Module_Main.ShowMessageBox(null, "잠시만 기다려주세요.");
                }
                else
                {
                    this.UserID = Module_Main.EnvironmentInfo.LoginID;

                    if (Module_Main.EnvironmentInfo.AutoLogin == true)
                    {
                        // The password is filled in only for auto-login; the ID above is always
                        // restored from settings.
                        this.UserPW = Module_Main.EnvironmentInfo.LoginPassword;                            

                        if (string.IsNullOrEmpty(UserID) || string.IsNullOrEmpty(UserPW))
                        {                               
                            return;
                        }
                        this.LoginCommand();
                    }
                    // Set only after the checks above, so a login attempt here happens at most
                    // once per successful pass.
                    IsInitialize = true;
                }
            }
        }

        /// <summary> 로그인 명령 메서드 </summary>
        private void LoginCommand()
        {
            try
            {
                // Trim makes whitespace-only input count as empty.
                if (string.IsNullOrEmpty(UserID.Trim()))
                {
                    Module_Main.ShowMessageBox(null, "아이디를 입력해주세요.");
                    return;
                }
                if (string.IsNullOrEmpty(UserPW.Trim()))
                {
                    Module_Main.ShowMessageBox(null, "비밀번호를 입력해주세요.");
                    return;
                }
                this.IsLoadVisible = true;
                // When a worker is still alive, that login goes on and no second one is started.
                if (IsAliveLoadWorker())
                {
                    return;
                }
                else
                {
                    this.LoadWorker = new Thread(() =>
                    {
                        Login();
                    });                    
                    // Background thread, so it does not keep the process alive after the window
                    // closes.
                    this.LoadWorker.IsBackground = true;
                    this.LoadWorker.Start();
                }
            }
            catch (ThreadAbortException ex1)
            { }
            catch (Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
            }
        }

        /// <summary> 로그인 </summary>
        private void Login()
        {          
            // HideGrid is a toggle. This call and the one after a successful login form a pair, so
            // the side grid ends in the state it started in.
            this.IsLoadVisible = true;
            int cnt = 5;
            _mainWindowModel.HideGrid();
            _mainWindowModel.VisibleIDX = 2;
            // cnt-- > 0 is true for 5, 4, 3, 2 and 1, so the loop sleeps five times, about five
            // seconds.
            while (cnt-- > 0)
            {
                Thread.Sleep(1000);
            }
            if (Login(UserID, UserPW))
            {
                try
                {
                    // RemainDate stays "-1" unless the server's expiry was not in the past. Only
                    // then does the login finish and open page 1.
                    if (RemainDate == "-1")
                    {
                    }
                    else
                    {
                        // Credentials are saved to settings only while auto-login is enabled.
                        if (Module_Main.EnvironmentInfo.AutoLogin)
                        {
                            Module_Main.EnvironmentInfo.LoginID = UserID;
                            Module_Main.EnvironmentInfo.LoginPassword = UserPW;
                        }

                        _mainWindowModel.HideGrid();
                        Module_Main.IsLogin = true;
                        _mainWindowModel.VisibleIDX = 1;
                    }
                }
                catch (Exception ee)
                {
                    _mainWindowModel.VisibleIDX = 0;
                    _mainWindowModel.HideGrid();
                    MessageBox.Show(ee.ToString());
                }
            }
        }
        /// <summary>
        /// Classname is inserted into the request body sent by Login(id, pwd).
        /// </summary>
        public static string Productname = "NCafePost";
        public static string Classname = "ncafepost";

        /// <summary>
        /// "-1" means no value has been taken from the server; the fields are static and shared by
        /// all instances.
        /// </summary>
        public static string RemainDate = "-1";
        public static string ExpireDate = "-1";
        public static string refreshTime = "30";
        /// <summary> 로그인 - 원격 서버 </summary>
        /// <param name="id">아이디</param>
        /// <param name="pwd">비밀번호</param>
        /// <returns>성공여부</returns>
        public bool Login(string id, string pwd)
        {
            // Returns true only when the reply's result field is "Y". Other results and failures
            // show a message and switch back to the login page, except "MACPAY", which returns
            // false without changing pages.
            JObject v_result = null;
            try
            {
                string v_servURL = MainWindowModel.Protocol + MainWindowModel.ServiceHOST + "/lib/control.siso";
                // The body carries the ID, password, action name, hardware id from
                // Module_Main.GetHdd and the class name. WebControllor.ServerSender returns the
                // parsed JSON reply.
                v_result = WebControllor.ServerSender(v_servURL, string.Format("m_id={0}&m_pass={1}&dbControl={2}&HARDWARE_NO={3}&m_lite_is=N&CLASS=" + Classname + "&CONNECTCODE=PC&siteUrl=velrito.kr", id, pwd, "setMemberUserLoginCk", Module_Main.GetHdd()));
                if (((string)v_result["result"]).Equals("Y"))
                {
                    Module_Main.Memcode = (string)v_result["MEMCODE"];
                    ExpireDate = (string)v_result["expire_datetime"];
                    // Compares strings rather than dates. A fixed-width, year-first "yyyy-MM-dd
                    // HH:mm:ss" value sorts in time order, so this works only while the server
                    // uses the same format.
                    if ((ExpireDate).CompareTo(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) >= 0)
                    {
                        RemainDate = (string)v_result["period"];
                    }
                    // ToString() on a missing pop_is field throws, and that jumps to the outer
                    // catch below.
                    if (v_result["pop_is"].ToString().Equals("Y"))
                    {
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            // The relative path resolves against the current working directory;
                            // any failure in this block is swallowed by the empty catch.
                            doc.Load("timeconfig.xml");

                            XmlElement root = doc.DocumentElement;

                            // "/date" selects the root element if it is named date; the loop keeps
                            // the time and bool texts of the last match.
                            XmlNodeList nodelist = root.SelectNodes("/date");
                            string str11 = "";
                            string str22 = "";
                            foreach (XmlNode node in nodelist)
                            {
                                str11 = node["time"].InnerText;
                                str22 = node["bool"].InnerText;
                            }
                            if (str22.Equals("Y"))
                            {
                                // Takes the day-of-month from both values. Splitting "yyyy-MM-dd
                                // HH:mm:ss" on '-' gives "dd HH:mm:ss" as the third part, and
                                // splitting that on ' ' leaves "dd".
                                if (int.Parse(str11.Split('-')[2].Split(' ')[0].Trim()) == int.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Split('-')[2].Split(' ')[0].Trim()))
                                {
                                }
                                else
                                {                                    
                                }
                            }
                            else
                            {                                
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                else if (((string)v_result["result"]).Equals("MACPAY"))
                {
                }
                else
                {
                    // Any other result hides the grid, returns to the login page and shows the
                    // server's message text.
                    _mainWindowModel.HideGrid();
                    _mainWindowModel.VisibleIDX = 0;                    
                    Module_Main.ShowMessageBox(null, (string)v_result["message"]);
                }
            }
            catch (Exception ex)
            {
                _mainWindowModel.HideGrid();
                _mainWindowModel.VisibleIDX = 0;
                Module_Main.ShowMessageBox(null, ex.ToString());
            }            
            // Reads v_result again, so a reply with result "Y" still returns true after a later
            // step threw, even though the catch already showed a message and switched to page 0.
            return v_result != null && "Y".Equals((string)v_result["result"]);
        }
        #endregion
    }
}
