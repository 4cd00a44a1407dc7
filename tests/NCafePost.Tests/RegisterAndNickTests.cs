using System.IO;
using System.Linq;
using NCafePost.ViewModels;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NCafePost.Tests
{
    public class RegisterAndNickTests
    {
        private static RegisterViewModel Form()
        {
            return new RegisterViewModel(null);
        }

        [Fact]
        public void Password_NeedsEightCharactersWithLettersOrDigits()
        {
            RegisterViewModel form = Form();

            form.userPwd = "abc1234";
            form.PwdChecker("");
            Assert.Equal("Visible", form.pwdCheckMsgVisible);

            form.userPwd = "!!!!!!!!";
            form.PwdChecker("");
            Assert.Equal("Visible", form.pwdCheckMsgVisible);

            form.userPwd = "abcdefgh";
            form.PwdChecker("");
            Assert.Equal("Hidden", form.pwdCheckMsgVisible);
        }

        [Fact]
        public void Confirmation_MustMatch_AndIsCheckedAgainWhenThePasswordChanges()
        {
            RegisterViewModel form = Form();
            form.userPwd = "abc12345";
            form.PwdChecker("");

            form.userPwdConfirm = "abc12399";
            form.PwdChecker("confirm");
            Assert.Equal("Visible", form.pwdConfirmCheckMsgVisible);

            form.userPwdConfirm = "abc12345";
            form.PwdChecker("confirm");
            Assert.Equal("Hidden", form.pwdConfirmCheckMsgVisible);

            form.userPwd = "abc123456";
            form.PwdChecker("");
            Assert.Equal("Visible", form.pwdConfirmCheckMsgVisible);
        }

        [Fact]
        public void EmptyOrShortFields_GetTheirPlaceholderOrMessage()
        {
            RegisterViewModel form = Form();

            form.userId = "";
            form.AlreadyIDChecker("Btn");
            Assert.Equal("아이디를 입력해주세요.", form.userId);
            Assert.Equal("아이디를 입력해주세요.", form.idCheckMsg);
            Assert.Equal("Visible", form.idAlreadyCheckMsgVisible);

            form.userId = "abc";
            form.AlreadyIDChecker("Btn");
            Assert.Equal("아이디를 4자리 이상 입력해 주세요.", form.idCheckMsg);

            form.userName = "";
            form.NameChecker();
            Assert.Equal("이름을 입력해주세요.", form.userName);
            Assert.Equal("Visible", form.nameCheckMsgVisible);

            form.userPhoneNum = "";
            form.PhoneNumChecker();
            Assert.Equal("'-' 빼고 입력해주세요.", form.userPhoneNum);
            Assert.Equal("Visible", form.phoneNumCheckMsgVisible);
        }

        [Fact]
        public void NickNameOk_SavesEachNameOnce()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string before = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                ConstNICK.LIST_NICK.Clear();
                ConstNICK.LIST_NICK.AddRange(new[] { "kim", "lee", "kim" });

                new OptionBoxViewModel(null).NickNameOk();

                JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(folder, "NICK.json")));
                Assert.Equal(new[] { "kim", "lee" }, saved["NICKS"].Select(t => (string)t));
            }
            finally
            {
                Directory.SetCurrentDirectory(before);
                Directory.Delete(folder, true);
            }
        }
    }
}
