using System.Reflection;
using System.Windows.Forms;
using Solvitix.Syralor.Client.Buyer.Login;
using Xunit;

namespace Tests.Login
{
    /// <summary>
    /// Runs a FormLoginBuyer as Program does, on one STA thread with its own message loop (shared
    /// by the Login tests, one form at a time). Message boxes are read and closed as they open
    /// (their texts are kept in Boxes), and the timer is stopped and the form closed at the end of
    /// the first tick after which stop holds, so that no run reaches the Environment.Exit of state 9.
    /// </summary>
    sealed class FormHost : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        static Control marshal;
        static FormHost current;
        public readonly List<string> Boxes = new List<string>();
        public FormLoginBuyer Form;
        public bool Stopped;

        public FormHost(string[] args, Func<FormHost, bool> stop = null)
        {
            stop = stop ?? (h => h.Status >= 2);
            StartUiThread();
            current = this;
            Ui(() =>
            {
                Form = new FormLoginBuyer(args);
                Get<System.Windows.Forms.Timer>("timer1").Tick += (s, e) =>
                {
                    if (stop(this))
                    {
                        Close();
                    }
                };
                Form.Show();
            });
        }

        static void StartUiThread()
        {
            if (marshal != null)
            {
                return;
            }
            ManualResetEventSlim started = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                marshal = new Control();
                marshal.CreateControl();
                System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer { Interval = 50 };
                watcher.Tick += (s, e) => CloseMessageBoxes();
                watcher.Start();
                started.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            started.Wait();
        }

        public int Status => Get<int>("startStatus");

        /// <summary>
        /// A private field of the form (controls included); call on the form's thread.
        /// </summary>
        public T Get<T>(string name)
        {
            return (T)typeof(FormLoginBuyer).GetField(name, Private).GetValue(Form);
        }

        public void Set(string name, object value)
        {
            typeof(FormLoginBuyer).GetField(name, Private).SetValue(Form, value);
        }

        public T Ui<T>(Func<T> call)
        {
            if (!marshal.InvokeRequired)
            {
                return call();
            }
            IAsyncResult result = marshal.BeginInvoke(call);
            Assert.True(result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(30)), "the form's thread did not answer");
            return (T)marshal.EndInvoke(result);
        }

        public void Ui(Action call)
        {
            Ui<object>(() =>
            {
                call();
                return null;
            });
        }

        /// <summary>
        /// Polls on the form's thread until the condition holds, for at most the given seconds.
        /// </summary>
        public void WaitFor(Func<bool> condition, string what, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        public string Messages => Ui(() => Get<RichTextBox>("txtMessage").Text);

        static void CloseMessageBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Modal && f.Visible).ToList())
            {
                current?.Boxes.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                box.Close();
            }
        }

        void Close()
        {
            Stopped = true;
            Get<System.Windows.Forms.Timer>("timer1").Stop();
            Form.Close();
            Form.Dispose();
        }

        public void Dispose()
        {
            Ui(Close);
        }
    }
}
