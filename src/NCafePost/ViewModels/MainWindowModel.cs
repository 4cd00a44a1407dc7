/*
 * Serves as the main window's root model and owns all page models. The constructor loads settings
 * and then builds seven pages in a fixed order, so an index into PageViewModels matches a
 * VisibleIDX value. Setting VisibleIDX is the single page switch: it sets title, colour, icon and
 * visibility strings and then the current page. HideGrid swaps grid position strings and width
 * values to collapse or show the side grid. Window commands act on Module_Main._MainWindow, and
 * LogOut clears credentials, stops the worker thread and returns to the login page.
 */
using DalleVik_Register.Common;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NCafePost.Common;
using NCafePost.Model;
using NCafePost.ViewModels;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.IE;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Web;

namespace NCafePost.ViewModels
{
    /// <summary> 메인 윈도우 클래스 </summary>
    public class MainWindowModel : ObservableObject
    {
        #region 필드
        private ICommand _changePageCommand;
        private IPageViewModel _currentPageViewModel;
        private List<IPageViewModel> _pageViewModels;

        /// <summary>
        /// LoginViewModel joins Protocol and ServiceHOST with a path to build its request address.
        /// </summary>
        public const string Protocol = "https://"; 
        public const string ServiceHOST = "velrito.kr";
        #endregion

        #region 생성자 
        public static string Productname = "NCafePost";
        public static string Classname = "NCafePost";     

        public Hardcodet.Wpf.TaskbarNotification.TaskbarIcon notifyIcon { get; set; } = null;

        public WorkModel Worker { get; set; } = null;

        public LoginViewModel LoginViewModel { get; set; } = null;
               
        public MyPageViewModel MyPageViewModel { get; set; } = null;

        public LoadingViewModel LoadingViewModel { get; set; } = null;

        public DataExcViewModel DataExcViewModel { get; set; } = null;

        public RegisterViewModel RegisterViewModel { get; set; } = null;

        public PwdSearchViewModel PwdSearchViewModel { get; set; } = null;

        public NoticeViewModel NoticeViewModel { get; set; } = null;

        /// <summary>
        /// Settings are read before the pages are built because the LoginViewModel constructor
        /// reads EnvironmentInfo.AutoLogin.
        /// </summary>
        public MainWindowModel()
        {           
            ConstNICK.Load();

            Module_Main.ReadEnvironmentInfo();
            Module_Registry.ClassesCreateRegKey();
            // The order of the Add calls fixes the indices used by VisibleIDX: 0 login, 1 account,
            // 2 loading, 3 data, 4 sign-up, 5 recovery, 6 notice.
            this.PageViewModels.Add(LoginViewModel = new LoginViewModel(this));
            this.PageViewModels.Add(MyPageViewModel = new MyPageViewModel(this)); 
            this.PageViewModels.Add(LoadingViewModel = new LoadingViewModel());
            this.PageViewModels.Add(DataExcViewModel = new DataExcViewModel(this));
            this.PageViewModels.Add(RegisterViewModel = new RegisterViewModel(this));
            this.PageViewModels.Add(PwdSearchViewModel = new PwdSearchViewModel(this));
            this.PageViewModels.Add(NoticeViewModel = new NoticeViewModel());            
            // Selecting page 0 calls LoginViewModel.Initialize, so an auto-login can start while
            // this constructor is still running.
            VisibleIDX = 0;
            WinState = "Normal";
        }
        #endregion

        #region 바인딩
        /// <summary>
        /// HideGrid swaps IDX, IDX1, Span and Span1 between two sets of values. The initial values
        /// match the state where Hide is "Visible".
        /// </summary>
        private string _IDX = "1";

        public string IDX { get => _IDX; set { _IDX = value; RaisePropertyChanged("IDX"); } }

        private string _IDX1 = "0";

        public string IDX1 { get => _IDX1; set { _IDX1 = value; RaisePropertyChanged("IDX1"); } }

        private string _Span = "1";

        public string Span { get => _Span; set { _Span = value; RaisePropertyChanged("Span"); } }

        private string _Span1 = "2";

        public string Span1 { get => _Span1; set { _Span1 = value; RaisePropertyChanged("Span1"); } }

        private string _Hide = "Visible";

        public string Hide { get => _Hide; set { _Hide = value; RaisePropertyChanged("Hide"); } }

        /// <summary>
        /// HideGrid fills these from the window's actual width. Hiding a 1100-wide window gives
        /// From 1100 and To 932, and showing gives the reverse, which is the initial pair.
        /// </summary>
        private string _FromWidth = "932";

        public string FromWidth { get => _FromWidth; set { _FromWidth = value; RaisePropertyChanged("FromWidth"); } }

        private string _ToWidth = "1100";

        public string ToWidth { get => _ToWidth; set { _ToWidth = value; RaisePropertyChanged("ToWidth"); } }

        private string _LoginState = " 로그인";

        public string LoginState { get => _LoginState; set { _LoginState = value; RaisePropertyChanged("LoginState"); } }

        private string _Title = "로그인창";

        public string Title { get => _Title; set { _Title = value; RaisePropertyChanged("Title"); } }

        private string _LoginVisible1 = "Visible";

        public string LoginVisible1 { get => _LoginVisible1; set { _LoginVisible1 = value; RaisePropertyChanged("LoginVisible1"); } }

        private string _LoginVisible = "Hidden";

        public string LoginVisible { get => _LoginVisible; set { _LoginVisible = value; RaisePropertyChanged("LoginVisible"); } }

        /// <summary>
        /// WindowRestore sets this to "Max" or "Normal"; the constructor starts it at "Normal".
        /// </summary>
        private string _WinState = string.Empty;

        public string WinState { get => _WinState; set { _WinState = value; OnPropertyChanged("WinState"); } }

        private string _MyPageColor = "Tranparent";

        public string MyPageColor { get => _MyPageColor; set { _MyPageColor = value; RaisePropertyChanged("MyPageColor"); } }

        private string _LoginColor = "Tranparent";

        public string LoginColor { get => _LoginColor; set { _LoginColor = value; RaisePropertyChanged("LoginColor"); } }

        private string _LogOutColor = "Tranparent";

        public string LogOutColor { get => _LogOutColor; set { _LogOutColor = value; RaisePropertyChanged("LogOutColor"); } }

        private string _ExeBColor = "Tranparent";

        public string ExeBColor { get => _ExeBColor; set { _ExeBColor = value; RaisePropertyChanged("ExeBColor"); } }

        private string _DataImgSource = "/Resources/Ico_data_off.png";

        public string DataImgSource { get => _DataImgSource; set { _DataImgSource = value; RaisePropertyChanged("DataImgSource"); } }

        private string _ExeFontColor = "#676767";

        public string ExeFontColor { get => _ExeFontColor; set { _ExeFontColor = value; RaisePropertyChanged("ExeFontColor"); } }

        /// <summary>
        /// Null until the first VisibleIDX assignment, which the constructor makes.
        /// </summary>
        private string _ExeTabGradient;
        public string ExeTabGradient { get => _ExeTabGradient; set { _ExeTabGradient = value; RaisePropertyChanged("ExeTabGradient"); } }
        private string _ExeTabGradient1;

        public string ExeTabGradient1 { get => _ExeTabGradient1; set { _ExeTabGradient1 = value; RaisePropertyChanged("ExeTabGradient1"); } }


        private int _VisibleIDX = 0;

        /// <summary>
        /// For 1 and 3, when Module_Main.IsWorking(1) is true, the setter returns before the value
        /// is stored, so the shown page and the index stay as they were. Values outside 0–6 are
        /// only stored and announced.
        /// </summary>
        public int VisibleIDX
        {
            get { return _VisibleIDX; }
            set
            {
                // Pages 1 and 3 are refused while Module_Main.IsWorking(1) reports true.
                if ((value == 1 || value == 3) && Module_Main.IsWorking(1))
                    return;
                _VisibleIDX = value;
                switch (_VisibleIDX)
                {
                    // Every visit to the login page calls Initialize, which does its work only
                    // until IsInitialize is set.
                    case 0:
                        Title = "로그인";
                        LoginState = " 로그인";
                        MyPageColor = "Trasparent";
                        LoginColor = "Trasparent";
                        LogOutColor = "#3b3d4c";
                        ExeTabGradient = "Trasparent";
                        ExeTabGradient1 = "Trasparent";
                        ExeBColor = "Transparent";
                        ExeFontColor = "#676767";
                        DataImgSource = "/Resources/Ico_data_off.png";
                        // LoginVisible and LoginVisible1 always hold opposite values; cases 2, 4,
                        // 5 and 6 leave them as they were.
                        LoginVisible = "Hidden";
                        LoginVisible1 = "Visible";
                        CurrentPageViewModel = PageViewModels[0];
                        
                        LoginViewModel.Initialize();

                        FromWidth = "1100";
                        break;
                    case 1:
                        LoginState = " 로그아웃";
                        MyPageColor = "#3b3d4c";
                        LoginColor = "Trasparent";
                        LogOutColor = "Trasparent";
                        ExeTabGradient = "Trasparent";
                        ExeTabGradient1 = "Trasparent";
                        ExeBColor = "Transparent"; 
                        ExeFontColor = "#676767";
                        DataImgSource = "/Resources/Ico_data_off.png";
                        LoginVisible = "Visible";
                        LoginVisible1 = "Hidden";
                        this.CurrentPageViewModel = PageViewModels[1];

                        FromWidth = "1100";
                        break;
                    // The loading page, used by LoginViewModel during a login. It keeps the login
                    // title but does not call Initialize.
                    case 2:
                        Title = "로그인";
                        LoginState = " 로그인";
                        MyPageColor = "Trasparent";
                        LoginColor = "Trasparent";
                        LogOutColor = "#3b3d4c";
                        ExeTabGradient = "Trasparent";
                        ExeTabGradient1 = "Trasparent";
                        ExeBColor = "Transparent";
                        ExeFontColor = "#676767";
                        DataImgSource = "/Resources/Ico_data_off.png";
                        this.CurrentPageViewModel = PageViewModels[2]; 

                        FromWidth = "1100";
                        break;
                    // The data page is the only case that sets the highlighted tab gradient,
                    // colour and the "on" icon.
                    case 3:
                        MyPageColor = "Trasparent";
                        LoginColor = "Trasparent";
                        LogOutColor = "Trasparent";

                        ExeTabGradient = "#FF49b7b0";
                        ExeTabGradient1 = "#FF3b3d4c";
                        ExeBColor = "#3bb686";
                        ExeFontColor = "White";
                        DataImgSource = "/Resources/Ico_data_on.png";
                        LoginVisible = "Visible";
                        LoginVisible1 = "Hidden";
                        this.CurrentPageViewModel = PageViewModels[3]; 

                        FromWidth = "1100";
                        break;             
                    case 4:
                        MyPageColor = "Trasparent";
                        LoginColor = "Trasparent";
                        LogOutColor = "Trasparent";
                        ExeTabGradient = "Trasparent";
                        ExeTabGradient1 = "Trasparent";
                        ExeBColor = "Transparent";
                        ExeFontColor = "#676767";
                        DataImgSource = "/Resources/Ico_data_off.png";
                        this.CurrentPageViewModel = this.PageViewModels[4];

                        FromWidth = "1100";
                        break;
                    case 5:
                        MyPageColor = "Trasparent";
                        LoginColor = "Trasparent";
                        LogOutColor = "Trasparent";
                        ExeTabGradient = "Trasparent";
                        ExeTabGradient1 = "Trasparent";
                        ExeBColor = "Transparent";
                        ExeFontColor = "#676767";
                        DataImgSource = "/Resources/Ico_data_off.png";
                        this.CurrentPageViewModel = PageViewModels[5];
                        FromWidth = "1100";
                        break;
                    // Only highlights the notice tab and swaps the page;
                    // NoticeViewModel.Initialize is not called here.
                    case 6:
                        MyPageColor = "Trasparent";
                        LoginColor = "#3b3d4c";
                        LogOutColor = "Trasparent";
                        ExeTabGradient = "Trasparent";
                        ExeTabGradient1 = "Trasparent";
                        ExeBColor = "Transparent";
                        ExeFontColor = "#676767";
                        DataImgSource = "/Resources/Ico_data_off.png";
                        this.CurrentPageViewModel = this.PageViewModels[6];
                        FromWidth = "1100";
                        break;

                }
                // Raised only after the switch, and skipped by the early return above.
                OnPropertyChanged("VisibleIDX");
            }
        }

        /// <summary>
        /// "6" while maximized and "0" otherwise, set by WindowRestore and ChangeSize.
        /// </summary>
        private string _margin = "0";

        public string margin
        {
            get { return _margin; }
            set
            {
                _margin = value;
                this.RaisePropertyChanged("margin");
            }
        }
        #endregion

        #region 명령
        private ICommand _DataExcCommand;
        private ICommand _HideCommand;
        private ICommand _WindowRestoreCommand;
        private ICommand _ChangeSizeCommand;
        private ICommand _WindowCloseCommand;
        private ICommand _WindowMinimizeCommand;
        private ICommand _MyPageCommand;
        private ICommand _UserLogOutCommand;
        private ICommand _NoticeCommand;
        private ICommand _HomePageCommand;
        private ICommand _KatalkCommand;

        /// <summary> ChangePageCommand </summary>
        public ICommand ChangePageCommand
        {
            get
            {
                // CanExecute is true only when the parameter is an IPageViewModel, so the cast in
                // the action cannot fail.
                if (_changePageCommand == null)
                    _changePageCommand = new RelayCommand(p => ChangeViewModel((IPageViewModel)p), p => p is IPageViewModel);
                return _changePageCommand;
            }
        }

        /// <summary> 데이터관리 명령 </summary>
        public ICommand DataExcCommand
        {
            get
            {
                if (_DataExcCommand == null)
                {
                    _DataExcCommand = new RelayCommand(param => this.VisibleIDX = 3);
                }
                return _DataExcCommand;
            }
        }

        /// <summary> 그리드 숨기기 명령  </summary>
        public ICommand HideCommand
        {
            get
            {
                if (_HideCommand == null)
                {
                    // Goes through HideGridBtn, which ignores the click on the loading page.
                    _HideCommand = new RelayCommand(param => this.HideGridBtn());
                }
                return _HideCommand;
            }

        }

        /// <summary> 윈도우 최대화 ,복귀 명령 </summary>
        public ICommand WindowRestoreCommand
        {
            get
            {
                if (_WindowRestoreCommand == null)
                {
                    _WindowRestoreCommand = new RelayCommand(param => this.WindowRestore());
                }
                return _WindowRestoreCommand;
            }

        }

        public ICommand ChangeSizeCommand
        {
            get
            {
                if (_ChangeSizeCommand == null)
                {
                    _ChangeSizeCommand = new RelayCommand(param => this.ChangeSize());
                }
                return _ChangeSizeCommand;
            }
        }

        /// <summary> 닫기 버튼 명령 </summary>
        public ICommand WindowCloseCommand
        {
            get
            {
                if (_WindowCloseCommand == null)
                {
                    // Module_Main performs the close on the main window.
                    _WindowCloseCommand = new RelayCommand(param => Module_Main.WindowClose(Module_Main._MainWindow));
                }
                return _WindowCloseCommand;
            }

        }

        /// <summary> 최소화 버튼 명령 </summary>
        public ICommand WindowMinimizeCommand
        {
            get
            {
                if (_WindowMinimizeCommand == null)
                {
                    _WindowMinimizeCommand = new RelayCommand(param => Module_Main.WindowMiniMize(Module_Main._MainWindow));
                }
                return _WindowMinimizeCommand;
            }

        }

        /// <summary>마이페이지 버튼 명령 </summary>
        public ICommand MyPageCommand
        {
            get
            {
                if (_MyPageCommand == null)
                {
                    _MyPageCommand = new RelayCommand(param => this.VisibleIDX = 1);
                }
                return _MyPageCommand;
            }
        }

        /// <summary> 로그아웃 버튼 명령 </summary>
        public ICommand UserLogOutCommand
        {
            get
            {
                if (_UserLogOutCommand == null)
                {
                    _UserLogOutCommand = new RelayCommand(param => this.LogOut());
                }
                return _UserLogOutCommand;
            }
        }

        /// <summary> 공지사항 버튼 명령 </summary>
        public ICommand NoticeCommand
        {
            get
            {
                if (_NoticeCommand == null)
                {
                    _NoticeCommand = new RelayCommand(param => this.VisibleIDX = 6);
                }
                return _NoticeCommand;
            }

        }

        /// <summary> 홈페이지 명령 </summary>
        public ICommand HomePageCommand
        {
            get
            {
                if (_HomePageCommand == null)
                {
                    // Process.Start with an address opens it in the default browser through the
                    // shell.
                    _HomePageCommand = new RelayCommand(param => Process.Start("https://mstore.elvitra.co.kr/"));
                }
                return _HomePageCommand;
            }
        }

        /// <summary> 카카오톡 명령 </summary>
        public ICommand KatalkCommand
        {
            get
            {
                if (_KatalkCommand == null)
                {
                    _KatalkCommand = new RelayCommand(param => Process.Start("https://open.kakao.com/o/sExample0"));
                }
                return _KatalkCommand;
            }
        }


        #endregion

        #region 메서드     

        public void HideGridBtn()
        {
            // Toggling is blocked while the loading page is shown, so the HideGrid pair run by a
            // login is not thrown out of step.
            if (this.VisibleIDX == 2) return;

            this.HideGrid();
        }
        /// <summary>
        /// Toggles between the two grid states and reads Module_Main._MainWindow.ActualWidth, so
        /// the main window must already exist; the read goes through the window's Dispatcher, so the
        /// login thread can call it. With a 1100-wide window, hiding sets From 1100 and
        /// To 932.
        /// </summary>
        public void HideGrid()
        {
            if (this.Hide == "Visible")
            {
                Hide = "Hidden";
                IDX = "0";
                IDX1 = "1";
                Span = "2";
                Span1 = "1";
                FromWidth = Module_Main._MainWindow.Dispatcher.Invoke(() => Module_Main._MainWindow.ActualWidth).ToString();
                ToWidth = (Module_Main._MainWindow.Dispatcher.Invoke(() => Module_Main._MainWindow.ActualWidth) - 168).ToString();
            }
            else
            {
                Hide = "Visible";
                IDX = "1";
                IDX1 = "0";
                Span = "1";
                Span1 = "2";
                FromWidth = (Module_Main._MainWindow.Dispatcher.Invoke(() => Module_Main._MainWindow.ActualWidth) - 168).ToString();
                ToWidth = Module_Main._MainWindow.Dispatcher.Invoke(() => Module_Main._MainWindow.ActualWidth).ToString();
            }
        }
        /// <summary>
        /// Any state other than Normal, minimized included, goes to the second branch and becomes
        /// Normal.
        /// </summary>
        public void WindowRestore()
        {
            if (Module_Main._MainWindow.WindowState == WindowState.Normal)
            {
                Module_Main._MainWindow.WindowState = WindowState.Maximized;
                WinState = "Max";
                margin = "6";
            }
            else
            {
                Module_Main._MainWindow.WindowState = WindowState.Normal;
                margin = "0";
                WinState = "Normal";
            }
        }
        /// <summary>
        /// Sets margin from the window's current state; it does not change the state itself.
        /// </summary>
        private void ChangeSize()
        {
            if (Module_Main._MainWindow.WindowState != WindowState.Maximized)
                margin = "0";

            if (Module_Main._MainWindow.WindowState == WindowState.Maximized)
                margin = "6";
        }

        /// <summary> 로그아웃시 메서드 </summary>
        public void LogOut()
        {
            // Asks for confirmation only when logged in; Module_Main.MessageBox holds the answer.
            // Declining changes nothing. With auto-login on, the ID stays for the next login and
            // only the password field is cleared. The saved settings are not touched here.
            if (Module_Main.IsLogin)
            {
                Module_Main.ShowMessageBoxYesNo(null, "로그아웃 하시겠습니까?");
                if (Module_Main.MessageBox)
                {
                    if (Module_Main.EnvironmentInfo.AutoLogin)
                    {
                        this.LoginViewModel.UserPW = "";
                    }
                    else
                    {
                        this.LoginViewModel.UserID = "";
                        this.LoginViewModel.UserPW = "";
                    }
                    // Abort then Join waits until the worker thread has ended before the login
                    // state is cleared.
                    if (Module_Main.Main_thr != null)
                    {
                        if (Module_Main.Main_thr.IsAlive)
                        {
                            Module_Main.Main_thr.Abort();
                            Module_Main.Main_thr.Join();
                        }
                    }                  

                    Module_Main.IsLogin = false;
                    // The answer flag is reset so a stale yes cannot confirm a later prompt.
                    Module_Main.MessageBox = false;
                    this.VisibleIDX = 0;
                }
            }
            else
            {
                this.VisibleIDX = 0;
            }
        }

        /// <summary> 파일저장 </summary>
        public void SaveFile(string jsonStr, string fileName, string folderName = "")
        {
            // Creates the folder under StartupPath when needed. An empty folderName resolves to
            // StartupPath itself. A non-empty one gets "/" appended: folderName "Data" and
            // fileName "a.json" give StartupPath combined with "Data/a.json". Encoding.Default is
            // the system's ANSI code page on .NET Framework. Every error is swallowed.
            try
            {
                if (!Directory.Exists(Path.Combine(Module_Main.StartupPath, folderName)))
                {
                    Directory.CreateDirectory(Path.Combine(Module_Main.StartupPath, folderName));
                }

                if (folderName != "")
                {
                    folderName += "/";
                }

                File.WriteAllText(Path.Combine(Module_Main.StartupPath, folderName + fileName), jsonStr, Encoding.Default);
            }
            catch
            {

            }
        }
        #endregion

        #region Properties/Fields

        /// <summary>
        /// Created on first use; the constructor fills it in the order VisibleIDX relies on.
        /// </summary>
        public List<IPageViewModel> PageViewModels
        {
            get
            {
                if (_pageViewModels == null)
                    _pageViewModels = new List<IPageViewModel>();
                return _pageViewModels;
            }
        }

        public IPageViewModel CurrentPageViewModel
        {
            get
            {
                return _currentPageViewModel;
            }
            set
            {
                // Raises a change only when a different instance is set.
                if (_currentPageViewModel != value)
                {
                    _currentPageViewModel = value;
                    OnPropertyChanged("CurrentPageViewModel");
                }
            }
        }

        /// <summary>
        /// A new model is appended after index 6, so the indices VisibleIDX uses do not move.
        /// FirstOrDefault compares references and returns the same instance that was passed in.
        /// </summary>
        public void ChangeViewModel(IPageViewModel viewModel)
        {
            if (!PageViewModels.Contains(viewModel))
                PageViewModels.Add(viewModel);

            CurrentPageViewModel = PageViewModels.FirstOrDefault(vm => vm == viewModel);
        }
        #endregion
    }
}
