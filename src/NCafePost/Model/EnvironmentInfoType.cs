namespace NCafePost.Model
{
    /// <summary> 레지스트리에 저장되는 환경 설정 </summary>
    public class EnvironmentInfoType
    {
        public bool LoginIDSaveFlag { get; set; }

        #region 값을 바꾸면 바로 레지스트리에 저장
        private bool _AutoLogin = false;
        public bool AutoLogin { get => _AutoLogin; set { _AutoLogin = value; Module_Registry.WriteRegKey(Module_Main.REGPATH, "AutoLogin", value); } }

        private string _LoginID = "";
        public string LoginID { get => _LoginID; set { _LoginID = value; Module_Registry.WriteRegKey(Module_Main.REGPATH, "LoginID", value); } }

        // 비밀번호는 암호화해서 저장하고 ReadEnvironmentInfo 가 복호화한다.
        private string _LoginPassword = "";
        public string LoginPassword { get => _LoginPassword; set { _LoginPassword = value; Module_Registry.WriteRegKey(Module_Main.REGPATH, "LoginPassword", Module_Main.EncryptData(value)); } }
        #endregion
    }
}
