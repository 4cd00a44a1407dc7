/*
 * Backs a registration form whose fields hold their own placeholder text. Focus commands clear a
 * field that still shows its placeholder. Lost-focus commands validate the entry, restore the
 * placeholder when the field is left empty, toggle that field's message visibility string and set
 * a private pass flag. SignUp runs AllChecker over those flags and only then sets the main window
 * model's VisibleIDX to 0; a confirmed cancel does the same. A field the user never left keeps its
 * initial false flag, so AllChecker reports it.
 */
using System;
using System.Windows.Input;
using NCafePost.Model.WorkModel;
using System.Windows;
using NCafePost.Model;
using System.Web;
using Newtonsoft.Json;

namespace NCafePost.ViewModels
{
    public class RegisterViewModel : ObservableObject, IPageViewModel
    {

        /// <summary>
        /// Shared main window model; SignUp and SignUpCancel leave this page by setting its
        /// VisibleIDX.
        /// </summary>
        public MainWindowModel _mainWindowViewModel;

        /// <summary>
        /// Fixed identifier required by IPageViewModel; it does not change with the page state.
        /// </summary>
        public string Name
        {
            get
            {
                return "RegisterViewModel";
            }
        }

        public RegisterViewModel(MainWindowModel mainWindowViewModel)
        {
            _mainWindowViewModel = mainWindowViewModel;
        }


        /// <summary>
        /// These initial values double as placeholder text. UserInfoFocus and the checkers compare
        /// against the same literal strings, so changing one here means changing each matching
        /// literal below.
        /// </summary>
        private string _userId = "아이디를 입력해주세요.";
        private string _idCheckMsg = "이름을 입력해주세요.";
        private string _userPwd = "영문,숫자 8자리 이상";
        private string _pwdCheckMsg = "비밀번호를 입력해 주세요.";
        private string _userPwdConfirm = "위 비밀번호와 일치하게 입력해 주세요.";
        private string _userName = "이름을 입력해주세요.";
        private string _userEmail = "이메일을 입력해주세요.";
        private string _emailCheckMsg = "인증번호를 입력해주세요.";
        private string _emailConfirm = "인증번호를 입력해주세요.";
        private string _userPhoneNum = "'-' 빼고 입력해주세요.";
        private string _PhoneNumCheckMsg = "핸드폰 번호를 입력해 주세요.";
        /// <summary>
        /// Each visibility field holds the name of a WPF Visibility value, "Visible" or "Hidden",
        /// and every one starts hidden.
        /// </summary>
        private string _idAlreadyCheckMsgVisible = "Hidden";
        private string _pwdCheckMsgVisible = "Hidden";
        private string _pwdConfirmCheckMsgVisible = "Hidden";
        private string _nameCheckMsgVisible = "Hidden";
        private string _emailCheckMsgVisible = "Hidden";
        private string _phoneNumCheckMsgVisible = "Hidden";

        /// <summary>
        /// Pass flags read by AllChecker; each starts false and is changed only by its own field's
        /// checker method.
        /// </summary>
        private bool _PhoneNumOk = false;
        private bool _EmailOk = false;
        /// <summary>
        /// Code that CertNumChecker compares with emailConfirm when it is called with "Btn".
        /// </summary>
        private string _serverCertNum = string.Empty;

        private bool _IdOk = false;
        private bool _PwdOk = false;
        private bool _PwdConfirmOk = false;
        private bool _NameOk = false;

        /// <summary>
        /// Every setter raises OnPropertyChanged with the property's own name so bound controls
        /// refresh; the string must match the property name exactly or the view will not update.
        /// </summary>
        public string userId
        {
            get { return _userId; }
            set { _userId = value; OnPropertyChanged("userId"); }
        }
        public string idCheckMsg
        {
            get { return _idCheckMsg; }
            set { _idCheckMsg = value; OnPropertyChanged("idCheckMsg"); }
        }
        public string userPwd
        {
            get { return _userPwd; }
            set { _userPwd = value; OnPropertyChanged("userPwd"); }
        }
        public string pwdCheckMsg
        {
            get { return _pwdCheckMsg; }
            set { _pwdCheckMsg = value; OnPropertyChanged("pwdCheckMsg"); }
        }
        public string userPwdConfirm
        {
            get { return _userPwdConfirm; }
            set { _userPwdConfirm = value; OnPropertyChanged("userPwdConfirm"); }
        }
        public string userName
        {
            get { return _userName; }
            set { _userName = value; OnPropertyChanged("userName"); }
        }
        public string userEmail
        {
            get { return _userEmail; }
            set { _userEmail = value; OnPropertyChanged("userEmail"); }
        }
        public string emailCheckMsg
        {
            get { return _emailCheckMsg; }
            set { _emailCheckMsg = value; OnPropertyChanged("emailCheckMsg"); }
        }
        public string emailConfirm
        {
            get { return _emailConfirm; }
            set { _emailConfirm = value; OnPropertyChanged("emailConfirm"); }
        }
        public string userPhoneNum
        {
            get { return _userPhoneNum; }
            set { _userPhoneNum = value; OnPropertyChanged("userPhoneNum"); }
        }
        public string PhoneNumCheckMsg
        {
            get { return _PhoneNumCheckMsg; }
            set { _PhoneNumCheckMsg = value; OnPropertyChanged("PhoneNumCheckMsg"); }
        }
        public string idAlreadyCheckMsgVisible
        {
            get { return _idAlreadyCheckMsgVisible; }
            set { _idAlreadyCheckMsgVisible = value; OnPropertyChanged("idAlreadyCheckMsgVisible"); }
        }

        public string pwdCheckMsgVisible
        {
            get { return _pwdCheckMsgVisible; }
            set { _pwdCheckMsgVisible = value; OnPropertyChanged("pwdCheckMsgVisible"); }
        }
        public string pwdConfirmCheckMsgVisible
        {
            get { return _pwdConfirmCheckMsgVisible; }
            set { _pwdConfirmCheckMsgVisible = value; OnPropertyChanged("pwdConfirmCheckMsgVisible"); }
        }
        public string nameCheckMsgVisible
        {
            get { return _nameCheckMsgVisible; }
            set { _nameCheckMsgVisible = value; OnPropertyChanged("nameCheckMsgVisible"); }
        }
        public string emailCheckMsgVisible
        {
            get { return _emailCheckMsgVisible; }
            set { _emailCheckMsgVisible = value; OnPropertyChanged("emailCheckMsgVisible"); }
        }
        public string phoneNumCheckMsgVisible
        {
            get { return _phoneNumCheckMsgVisible; }
            set { _phoneNumCheckMsgVisible = value; OnPropertyChanged("phoneNumCheckMsgVisible"); }
        }

        /// <summary>
        /// Each command is created on first read and then cached, so the view always gets the same
        /// instance; the command parameter is ignored throughout.
        /// </summary>
        private ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param => SignUpCancel());
                }
                return _CancelCommand;
            }
        }

        private ICommand _IdLostFocusCommand;
        public ICommand IdLostFocusCommand
        {
            get
            {
                if (_IdLostFocusCommand == null)
                {
                    // The ID lost-focus command passes "Btn", which reaches the type-specific
                    // branch at the end of AlreadyIDChecker.
                    _IdLostFocusCommand = new RelayCommand(param => AlreadyIDChecker("Btn"));
                }
                return _IdLostFocusCommand;
            }
        }
        private ICommand _IdFocusCommand;
        public ICommand IdFocusCommand
        {
            get
            {
                if (_IdFocusCommand == null)
                {
                    _IdFocusCommand = new RelayCommand(param => UserInfoFocus("Id"));
                }
                return _IdFocusCommand;
            }
        }
        private ICommand _PwdLostFocusCommand;
        public ICommand PwdLostFocusCommand
        {
            get
            {
                if (_PwdLostFocusCommand == null)
                {
                    // An empty type validates the password itself; PwdConfirmLostFocusCommand
                    // passes "confirm" to run only the comparison branch.
                    _PwdLostFocusCommand = new RelayCommand(param => PwdChecker(""));
                }
                return _PwdLostFocusCommand;
            }
        }
        private ICommand _PwdFocusCommand;
        public ICommand PwdFocusCommand
        {
            get
            {
                if (_PwdFocusCommand == null)
                {
                    _PwdFocusCommand = new RelayCommand(param => UserInfoFocus("Pwd"));
                }
                return _PwdFocusCommand;
            }
        }
        private ICommand _PwdConfirmLostFocusCommand;
        public ICommand PwdConfirmLostFocusCommand
        {
            get
            {
                if (_PwdConfirmLostFocusCommand == null)
                {
                    _PwdConfirmLostFocusCommand = new RelayCommand(param => PwdChecker("confirm"));
                }
                return _PwdConfirmLostFocusCommand;
            }
        }
        private ICommand _PwdConfirmFocusCommand;
        public ICommand PwdConfirmFocusCommand
        {
            get
            {
                if (_PwdConfirmFocusCommand == null)
                {
                    _PwdConfirmFocusCommand = new RelayCommand(param => UserInfoFocus("PwdConfirm"));
                }
                return _PwdConfirmFocusCommand;
            }
        }
        private ICommand _NameLostFocusCommand;
        public ICommand NameLostFocusCommand
        {
            get
            {
                if (_NameLostFocusCommand == null)
                {
                    _NameLostFocusCommand = new RelayCommand(param => NameChecker());
                }
                return _NameLostFocusCommand;
            }
        }
        private ICommand _NameFocusCommand;
        public ICommand NameFocusCommand
        {
            get
            {
                if (_NameFocusCommand == null)
                {
                    _NameFocusCommand = new RelayCommand(param => UserInfoFocus("Name"));
                }
                return _NameFocusCommand;
            }
        }
        private ICommand _EmailLostFocusCommand;
        public ICommand EmailLostFocusCommand
        {
            get
            {
                if (_EmailLostFocusCommand == null)
                {
                    _EmailLostFocusCommand = new RelayCommand(param => EmailChecker());
                }
                return _EmailLostFocusCommand;
            }
        }
        private ICommand _EmailFocusCommand;
        public ICommand EmailFocusCommand
        {
            get
            {
                if (_EmailFocusCommand == null)
                {
                    _EmailFocusCommand = new RelayCommand(param => UserInfoFocus("Email"));
                }
                return _EmailFocusCommand;
            }
        }
        private ICommand _emailConfirmLostFocusCommand;
        public ICommand emailConfirmLostFocusCommand
        {
            get
            {
                if (_emailConfirmLostFocusCommand == null)
                {
                    // Called with an empty type, CertNumChecker only checks that some code was
                    // typed and never compares it with _serverCertNum.
                    _emailConfirmLostFocusCommand = new RelayCommand(param => CertNumChecker(""));
                }
                return _emailConfirmLostFocusCommand;
            }
        }
        private ICommand _PhoneNumLostFocusCommand;
        public ICommand PhoneNumLostFocusCommand
        {
            get
            {
                if (_PhoneNumLostFocusCommand == null)
                {
                    _PhoneNumLostFocusCommand = new RelayCommand(param => PhoneNumChecker());
                }
                return _PhoneNumLostFocusCommand;
            }
        }
        private ICommand _PhoneNumFocusCommand;
        public ICommand PhoneNumFocusCommand
        {
            get
            {
                if (_PhoneNumFocusCommand == null)
                {
                    _PhoneNumFocusCommand = new RelayCommand(param => UserInfoFocus("PhoneNum"));
                }
                return _PhoneNumFocusCommand;
            }
        }
        private ICommand _SignOkCommand;
        public ICommand SignOkCommand
        {
            get
            {
                if (_SignOkCommand == null)
                {
                    _SignOkCommand = new RelayCommand(param => SignUp());
                }
                return _SignOkCommand;
            }
        }

        /// <summary>
        /// Stops at the first failed check, which has already shown its message. Otherwise it
        /// leaves the page by setting VisibleIDX to 0.
        /// </summary>
        public void SignUp()
        {
            if (!AllChecker())
                return;

            _mainWindowViewModel.VisibleIDX = 0;
        }

        /// <summary>
        /// Checks the flags in a fixed order: ID, password, confirmation, name, email, phone. It
        /// shows a message box for the first false flag and returns false. It returns true only
        /// when all six are set.
        /// </summary>
        public bool AllChecker()
        {
            string msg = string.Empty;
            if (!_IdOk)
            {
                msg = "ID 중복확인 해주세요.";
                Module_Main.ShowMessageBox(null, msg);
                return false;
            }

            if (!_PwdOk)
            {
                msg = "양식에 따라 비밀번호를 입력해 주세요.";
                Module_Main.ShowMessageBox(null, msg);
                return false;
            }

            if (!_PwdConfirmOk)
            {
                msg = "비밀번호와 비밀번호 확인이 일치하지 않습니다.";
                Module_Main.ShowMessageBox(null, msg);
                return false;
            }

            if (!_NameOk)
            {
                msg = "이름을 입력해주세요.";
                Module_Main.ShowMessageBox(null, msg);
                return false;
            }

            if (!_EmailOk)
            {
                msg = "이메일을 인증해 주세요.";
                Module_Main.ShowMessageBox(null, msg);
                return false;
            }
            if (!_PhoneNumOk)
            {
                msg = "휴대폰 번호를 정확하게 입력해 주세요.";
                Module_Main.ShowMessageBox(null, msg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Any non-empty text passes, with no digit or length check. An empty field gets its
        /// placeholder back, shows the message and clears _PhoneNumOk.
        /// </summary>
        public void PhoneNumChecker()
        {
            if (userPhoneNum.Equals(string.Empty))
            {
                userPhoneNum = "'-' 빼고 입력해주세요.";
                PhoneNumCheckMsg = "핸드폰 번호를 입력해 주세요.";
                phoneNumCheckMsgVisible = "Visible";
                _PhoneNumOk = false;
            }
            else
            {
                phoneNumCheckMsgVisible = "Hidden";
                _PhoneNumOk = true;
            }
        }

        /// <summary>
        /// Validates the verification code. With "Btn" it also compares the code against
        /// _serverCertNum. A match sets _EmailOk and shows a success message box.
        /// </summary>
        public void CertNumChecker(string type = "")
        {
            // The placeholder counts as empty, because it is what the field holds until the user
            // types.
            if (emailConfirm.Equals(string.Empty) || emailConfirm.Equals("인증번호를 입력해주세요."))
            {
                emailConfirm = "인증번호를 입력해주세요.";
                emailCheckMsg = "인증번호를 입력해주세요.";
                emailCheckMsgVisible = "Visible";
                _EmailOk = false;
            }
            else
            {
                emailCheckMsgVisible = "Hidden";
                // Only the "Btn" type compares the code; the lost-focus call stops after hiding
                // the message.
                if (type.Equals("Btn"))
                {
                    // The comparison is exact and case-sensitive, so surrounding spaces in the
                    // typed code make it fail.
                    if (!emailConfirm.Equals(_serverCertNum))
                    {
                        emailCheckMsg = "인증 번호가 일치하지 않습니다.";
                        emailCheckMsgVisible = "Visible";
                    }
                    else
                    {
                        emailCheckMsgVisible = "Hidden";
                        _EmailOk = true;
                        Module_Main.ShowMessageBox(null, "인증이 성공했습니다.");
                    }
                }
            }
        }

        /// <summary>
        /// Only restores the placeholder for an empty field; it shows no message and changes no
        /// flag.
        /// </summary>
        public void EmailChecker()
        {
            if (userEmail.Equals(string.Empty))
            {
                userEmail = "이메일을 입력해주세요.";
                return;
            }
        }

        /// <summary>
        /// Asks for confirmation first and reads the answer from Module_Main.MessageBox. Only true
        /// leaves the page, by setting VisibleIDX to 0.
        /// </summary>
        public void SignUpCancel()
        {
            Module_Main.ShowMessageBoxYesNo("", "작성한 등록정보는 모두 삭제됩니다. 계속 진행하시겠습니까?");
            if (!Module_Main.MessageBox)
                return;
            _mainWindowViewModel.VisibleIDX = 0;
        }

        /// <summary>
        /// Clears a field only while it still holds its exact placeholder, so text the user typed
        /// survives refocusing. An unknown type string matches no case and does nothing.
        /// </summary>
        public void UserInfoFocus(string type)
        {
            switch (type)
            {
                case "Id":
                    if (userId.Equals("아이디를 입력해주세요."))
                        userId = string.Empty;
                    break;
                case "Pwd":
                    if (userPwd.Equals("영문,숫자 8자리 이상"))
                        userPwd = string.Empty;
                    break;
                case "PwdConfirm":
                    if (userPwdConfirm.Equals("위 비밀번호와 일치하게 입력해 주세요."))
                        userPwdConfirm = string.Empty;
                    break;
                case "Name":
                    if (userName.Equals("이름을 입력해주세요."))
                        userName = string.Empty;
                    break;
                case "Email":
                    if (userEmail.Equals("이메일을 입력해주세요."))
                        userEmail = string.Empty;
                    break;
                case "CertNum":
                    if (emailConfirm.Equals("인증번호를 입력해주세요."))
                        emailConfirm = string.Empty;
                    break;
                case "PhoneNum":
                    if (userPhoneNum.Equals("'-' 빼고 입력해주세요."))
                        userPhoneNum = string.Empty;
                    break;

            }

        }

        /// <summary>
        /// An empty ID restores the placeholder and shows the prompt. An ID shorter than 4
        /// characters shows the length message; for example "abc" has length 3 and fails. Both
        /// cases clear _IdOk. An ID of 4 or more characters only hides the message.
        /// </summary>
        public void AlreadyIDChecker(string type = "")
        {
            if (userId.Equals(string.Empty) || userId.Equals("ID를 입력해주세요."))
            {
                userId = "아이디를 입력해주세요.";
                idCheckMsg = "아이디를 입력해주세요.";
                idAlreadyCheckMsgVisible = "Visible";
                _IdOk = false;
            }
            else if (userId.Length < 4)
            {
                idCheckMsg = "아이디를 4자리 이상 입력해 주세요.";
                idAlreadyCheckMsgVisible = "Visible";
                _IdOk = false;
            }
            else
            {
                idAlreadyCheckMsgVisible = "Hidden";
                if (type.Equals("Btn"))
                {
                }
            }
        }

        /// <summary>
        /// Returns false only when the text has neither an ASCII letter nor a digit. One of either
        /// is enough, so "abcdefgh" and "12345678" both return true while "!!!!" returns false.
        /// Length is not checked here.
        /// </summary>
        public static bool CheckEnglishNumber(string letter)
        {
            bool retValue = true;

            System.Text.RegularExpressions.Regex rex_english = new System.Text.RegularExpressions.Regex("[a-zA-Z]");
            bool isContain_english = rex_english.IsMatch(letter);

            System.Text.RegularExpressions.Regex rex_number = new System.Text.RegularExpressions.Regex("[0-9]");
            bool isContain_number = rex_number.IsMatch(letter);

            if (isContain_english == false && isContain_number == false)
            {
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// An empty type checks the password; any other type checks the confirmation against it.
        /// The password must pass CheckEnglishNumber and be at least 8 characters. For example
        /// "abc1234" fails on length 7, and "abc12345" passes.
        /// </summary>
        public void PwdChecker(string type = "")
        {
            if (type.Equals(string.Empty))
            {
                // An empty password gets the placeholder back and clears _PwdOk, so the
                // confirmation is not rechecked in this case.
                if (userPwd.Equals(string.Empty))
                {
                    userPwd = "영문,숫자 8자리 이상";
                    pwdCheckMsg = "비밀번호를 입력해주세요.";
                    pwdCheckMsgVisible = "Visible";
                    _PwdOk = false;
                }
                else
                {
                    if (!CheckEnglishNumber(userPwd))
                    {
                        pwdCheckMsg = "영문,숫자 8자리 이상";
                        pwdCheckMsgVisible = "Visible";
                        _PwdOk = false;
                    }
                    else if (userPwd.Length < 8)
                    {
                        pwdCheckMsg = "영문,숫자 8자리 이상";
                        pwdCheckMsgVisible = "Visible";
                        _PwdOk = false;
                    }
                    else
                    {
                        pwdCheckMsgVisible = "Hidden";
                        _PwdOk = true;
                        // Rechecks an already typed confirmation so it tracks the new password. If
                        // "abc12345" matched and the password becomes "abc123456", this clears
                        // _PwdConfirmOk.
                        if (!userPwdConfirm.Equals(string.Empty) && !userPwdConfirm.Equals("위 비밀번호와 일치하게 입력해 주세요."))
                        {
                            PwdChecker("confirm");
                        }
                    }
                }
            }
            else
            {
                // An empty confirmation gets its placeholder back and shows the mismatch message.
                // Because that placeholder never equals a real password, the next password change
                // will not rerun this check.
                if (userPwdConfirm.Equals(string.Empty))
                {
                    pwdConfirmCheckMsgVisible = "Visible";
                    userPwdConfirm = "위 비밀번호와 일치하게 입력해 주세요.";
                    _PwdConfirmOk = false;
                }
                else
                {
                    // The comparison is exact and ordinal, so case and spaces must match too.
                    if (!userPwdConfirm.Equals(userPwd))
                    {
                        pwdConfirmCheckMsgVisible = "Visible";
                        _PwdConfirmOk = false;
                    }
                    else
                    {
                        pwdConfirmCheckMsgVisible = "Hidden";
                        _PwdConfirmOk = true;
                    }
                }
            }
        }

        /// <summary>
        /// Any non-empty name passes. An empty one gets its placeholder back, shows the message and
        /// clears _NameOk.
        /// </summary>
        public void NameChecker()
        {
            if (userName.Equals(string.Empty))
            {
                userName = "이름을 입력해주세요.";
                nameCheckMsgVisible = "Visible";
                _NameOk = false;
            }
            else
            {
                nameCheckMsgVisible = "Hidden";
                _NameOk = true;
            }
        }
    }
}
