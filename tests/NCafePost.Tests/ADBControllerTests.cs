using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace NCafePost.Tests
{
    /// <summary> stubs/ 의 cmd 와 adb 가 PATH 에 있어야 한다 (.ci/run). </summary>
    public class ADBControllerTests : IDisposable
    {
        private readonly string before = Directory.GetCurrentDirectory();
        private readonly string phone = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ADBControllerTests()
        {
            // Windows 에서처럼 현재 폴더를 실행 폴더로 둔다.
            Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
            Environment.SetEnvironmentVariable("ADB_PHONE_DIR", phone);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(before);
            if (Directory.Exists(phone))
                Directory.Delete(phone, true);
        }

        [Fact]
        public async Task Phone_IsFound_TakesInput_AndSendsItsScreen()
        {
            Assert.True(ADBController.Adb_IsDevice());

            ADBController.TAP("STUB0001", 100, 200);
            ADBController.SWIPE("STUB0001", 300, 400);
            Assert.Equal(new[] { "tap 100 200", "swipe 300 400 300 400" }, File.ReadAllLines(Path.Combine(phone, "input.log")));

            string screen = Path.Combine(System.Windows.Forms.Application.StartupPath, "screen.png");
            File.Delete(screen);
            Task<bool> shot = Task.Run(() => ADBController.GET_SCREEN("STUB0001"));
            Assert.Same(shot, await Task.WhenAny(shot, Task.Delay(60000)));
            Assert.True(await shot);
            Assert.True(File.Exists(screen));
        }

        [Fact]
        public async Task NoPhoneOrNoAdb_IsReported_WithoutHanging()
        {
            Task<bool> shot = Task.Run(() => ADBController.GET_SCREEN("NOPE0001") || ADBController.CONTENT_SCREEN("NOPE0001"));
            Assert.Same(shot, await Task.WhenAny(shot, Task.Delay(60000)));
            Assert.False(await shot);

            // adb 가 없는 PATH 에서 다른 폴더로부터 실행한다: cmd 만 남긴다.
            string path = Environment.GetEnvironmentVariable("PATH");
            string[] dirs = path.Split(Path.PathSeparator);
            string bin = Path.Combine(phone, "bin");
            Directory.CreateDirectory(bin);
            File.Copy(Path.Combine(dirs.First(d => File.Exists(Path.Combine(d, "adb"))), "cmd"), Path.Combine(bin, "cmd"));
            Directory.SetCurrentDirectory(phone);
            Environment.SetEnvironmentVariable("PATH", string.Join(Path.PathSeparator.ToString(), new[] { bin }.Concat(dirs.Where(d => !File.Exists(Path.Combine(d, "adb"))))));
            try
            {
                Assert.False(ADBController.Adb_IsDevice());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
