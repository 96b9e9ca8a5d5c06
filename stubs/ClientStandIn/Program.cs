// Stand-in for the packaged client program that the login program downloads, unzips and starts
// (another program of the system, not in this commit). It only writes the start token it was
// given (args[0]) to StartToken.txt in its working directory, which the login program sets to the
// client's own folder, so that a run can be checked, and exits.
namespace ClientStandIn
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            File.WriteAllText("StartToken.txt", args.Length > 0 ? args[0] : "");
        }
    }
}
