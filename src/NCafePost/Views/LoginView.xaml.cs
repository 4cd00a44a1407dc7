using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using NCafePost.ViewModels;

namespace NCafePost.Views
{
    /// <summary> 로그인 화면: 비밀번호 칸을 UserPW 와 양방향으로 맞춘다. </summary>
    public partial class LoginView : UserControl
    {
        public LoginView()
        {
            InitializeComponent();
            Loaded += (s, e) => { if (DataContext is LoginViewModel vm) { UserPWBox.Password = vm.UserPW; vm.PropertyChanged += ViewModel_PropertyChanged; } };
            Unloaded += (s, e) => { if (DataContext is LoginViewModel vm) vm.PropertyChanged -= ViewModel_PropertyChanged; };
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "UserPW")
                return;

            string password = ((LoginViewModel)sender).UserPW;
            Dispatcher.Invoke(() => { if (UserPWBox.Password != password) UserPWBox.Password = password; });
        }

        private void UserPWBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is LoginViewModel vm && vm.UserPW != UserPWBox.Password)
                vm.UserPW = UserPWBox.Password;
        }
    }
}
