/*
 * Backs the tray icon. Its commands show or hide the main window along with the optional sub and
 * extend windows, shut the application down, or log out through the main window model.
 * DelegateCommand is a small ICommand that runs a stored action, and each command getter builds a
 * new instance on every read.
 */
using System;
using System.Windows.Input;
using System.Windows;

namespace NCafePost.ViewModels
{
    public class NotifyIconViewModel : ObservableObject
    {
        /// <summary>
        /// Defaults to null, so it must be assigned before LogoutCommand runs while logged in.
        /// </summary>
        public MainWindowModel mainWindowModel { get; set; } = null;

        protected string _NotifyText = "카페자동등록기";
        public string NotifyText
        {
            get { return _NotifyText; }
            set
            {
                _NotifyText = value;
                OnPropertyChanged("NotifyText");
            }
        }        

        /// <summary>
        /// Application.Current.MainWindow is pointed back at Module_Main._MainWindow before it is
        /// shown, so that window is the one that appears.
        /// </summary>
        public ICommand ShowWindowCommand { get { return new DelegateCommand { CommandAction = () => { Application.Current.MainWindow = Module_Main._MainWindow; Application.Current.MainWindow.Show(); if (Module_Main._SubWindow != null) Module_Main._SubWindow.Show(); if (Module_Main._ExtendWindow != null) Module_Main._ExtendWindow.Show(); } }; } }
        public ICommand HideWindowCommand { get { return new DelegateCommand { CommandAction = () => { Application.Current.MainWindow.Hide(); if (Module_Main._SubWindow != null) Module_Main._SubWindow.Hide(); if (Module_Main._ExtendWindow != null) Module_Main._ExtendWindow.Hide(); } }; } }
        public ICommand ExitApplicationCommand { get { return new DelegateCommand { CommandAction = () => ExitApplication() }; } }

        /// <summary>
        /// Only calls LogOut when logged in, so the tray never shows the confirmation when there is
        /// nothing to log out.
        /// </summary>
        public ICommand LogoutCommand { get { return new DelegateCommand { CommandAction = () => { if(Module_Main.IsLogin) { mainWindowModel.LogOut(); } } }; } }

        public void ExitApplication()
        {
            Application.Current.Shutdown();
        }
    }

    public class DelegateCommand : ICommand
    {
        public Action CommandAction { get; set; }
        public Func<bool> CanExecuteFunc { get; set; }

        public void Execute(object parameter)
        {
            CommandAction();
        }

        public bool CanExecute(object parameter)
        {
            // A null CanExecuteFunc means the command can always run.
            return CanExecuteFunc == null || CanExecuteFunc();
        }

        public event EventHandler CanExecuteChanged
        {
            // Hooking RequerySuggested lets WPF re-check CanExecute on its own input events.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
