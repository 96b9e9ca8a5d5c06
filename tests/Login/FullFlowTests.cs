/*
 * Runs the built login executable as a separate mono process. The test copies its dlls, json files
 * and exe into app, and rewrites its config so that every setting whose key ends in Server, and
 * TelegramApiUrl, points at fixture.Url. It then starts the program with a fresh start token,
 * using run as the working directory. Finally it checks exit code 0, the zip under run, and the
 * token recorded in StartToken.txt, decoded with fixture.Key.
 */
using System.Diagnostics;
using System.Xml.Linq;
using JalbeBex.Util;
using Tests.Broker;
using Xunit;

namespace Tests.Login
{
    /// <summary>
    /// The built program under mono, in its own folder with its settings pointed at the stand-in:
    /// started with a fresh start token it logs in, checks the client's version, downloads and
    /// unzips it, starts it with a new start token and exits.
    /// </summary>
    [Collection("Login")]
    public class FullFlowTests
    {
        readonly LoginFixture fixture;

        public FullFlowTests(LoginFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartTokenRunsTheClientStandIn()
        {
            fixture.SetLoginVersion("1.0.0.0");
            string app = Path.Combine(fixture.Dir, "app"), run = Path.Combine(fixture.Dir, "run");
            Directory.CreateDirectory(app);
            Directory.CreateDirectory(run);
            // Only .dll and .json files and the exe itself are copied; the config is written
            // separately below.
            foreach (string file in Directory.GetFiles(LoginFixture.Bin).Where(f => f.EndsWith(".dll") || f.EndsWith(".json") || f == LoginFixture.ExePath))
            {
                File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
            }
            XDocument config = XDocument.Load(LoginFixture.ExePath + ".config");
            foreach (XElement setting in config.Descendants("add"))
            {
                string key = (string)setting.Attribute("key");
                if (key.EndsWith("Server") || key == "TelegramApiUrl")
                {
                    setting.SetAttributeValue("value", fixture.Url);
                }
            }
            config.Save(Path.Combine(app, Path.GetFileName(LoginFixture.ExePath) + ".config"));

            string projectCode = fixture.Shipped["ProjectCode"].Value;
            string token = fixture.StartToken(DateTime.Now, LoginFixture.UserId, StandIn.UserId, StandIn.FutOptAccount);
            // The exe path is quoted because Dir lies under the temp path. The zip and the project
            // folder are expected under the working directory run.
            using (Process login = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(app, Path.GetFileName(LoginFixture.ExePath))}\" {token}")
            {
                UseShellExecute = false,
                WorkingDirectory = run
            }))
            {
                // A run that has not ended after 30 s is killed rather than left running.
                if (!login.WaitForExit(30000))
                {
                    login.Kill();
                }
                Assert.Equal(0, login.ExitCode);
            }

            string recorded = Path.Combine(run, projectCode, "StartToken.txt");
            // StartToken.txt can appear after the login process has exited, so it is polled up to
            // 100 times at 100 ms, about 10 s in all.
            for (int i = 0; i < 100 && !File.Exists(recorded); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(Path.Combine(run, projectCode + ".zip")));
            string[] fields = SecurityUtil.Decode3DES(File.ReadAllText(recorded), fixture.Key).Split('|');
            // The token has the 9-field layout of LoginFixture.StartToken. The first field is the
            // new token's time, within the last minute, and the rest repeat the user, credentials,
            // account and end date, with Buyer last.
            Assert.Equal(9, fields.Length);
            Assert.InRange(DateTime.Parse(fields[0]), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal(new[] { LoginFixture.UserId, StandIn.UserId, StandIn.Password, StandIn.CaPath, StandIn.CaPassword,
                StandIn.FutOptAccount, fixture.UseEndTime.ToString("yyyy/MM/dd"), "Buyer" }, fields.Skip(1).ToArray());
        }
    }
}
