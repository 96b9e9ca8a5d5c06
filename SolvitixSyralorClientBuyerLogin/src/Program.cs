using System;
using System.Windows.Forms;

namespace Solvitix.Syralor.Client.Buyer.Login
{
    internal static class Program
    {
        /// <summary>
        /// Entry point; args[0], when given, is the encrypted start token.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormLoginBuyer(args));
        }
    }
}
