using System.Windows;
using System.Windows.Controls;
using NCafePost.ViewModels;

namespace NCafePost.Views
{
    /// <summary> 회원가입 화면 </summary>
    public partial class RegisterView : UserControl
    {
        public RegisterView()
        {
            InitializeComponent();
        }

        /// <summary> 인증번호 칸: 명령이 없는 "CertNum" 경우로 안내 문구를 지운다. </summary>
        private void CertNum_GotFocus(object sender, RoutedEventArgs e)
        {
            ((RegisterViewModel)DataContext).UserInfoFocus("CertNum");
        }
    }
}
