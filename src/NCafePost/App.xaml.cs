using System.IO;
using System.Windows;
using Hardcodet.Wpf.TaskbarNotification;
using NCafePost.ViewModels;
using NCafePost.WindowView;

namespace NCafePost
{
    public partial class App : Application
    {
        private TaskbarIcon notifyIcon = null;

        #region 시작 / 종료
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // 중복 실행 방지
            if (Module_Main.GetOverlapStatus())
            {
                Shutdown();
                return;
            }

            // 예외 로그 폴더 (Module_Main.SaveExceptionMessage)
            Directory.CreateDirectory(Module_Main.StartupPath + "\\Exception");

            // 생성자에서 자동 로그인이 메인 윈도우를 읽으므로 먼저 지정하고 띄운다.
            MainWindow mainWindow = new MainWindow();
            Module_Main._MainWindow = mainWindow;
            mainWindow.Show();
            MainWindowModel mainWindowModel = new MainWindowModel();
            mainWindow.DataContext = mainWindowModel;

            notifyIcon = (TaskbarIcon)FindResource("NotifyIcon");
            notifyIcon.DataContext = new NotifyIconViewModel { mainWindowModel = mainWindowModel };
            notifyIcon.ForceCreate(false);
            mainWindowModel.notifyIcon = notifyIcon;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            notifyIcon?.Dispose();
            base.OnExit(e);
        }
        #endregion
    }
}
