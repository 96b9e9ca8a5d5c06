// WebApiServer: a stand-in for the company's web servers, which are not in this commit. It serves
// their HTTP endpoints on a loopback address: the DB gateway (Api/GetSqlData, Api/ExecuteSql, in
// DbGateway.cs) that WebApiDbManager posts its SQL to, run here on a SQLite file built from 004's
// sql/schema.sql. Endpoints are registered by path in ApiServer; each group lives in its own file.
// Usage: mono WebApiServer.exe [--url http://127.0.0.1:5080/] [--db WebApiServer.db]
//        [--schema schema.sql] [--key <EncyptKey as 004's appSettings.json carries it>]
// Without an argument the value comes from WebApiServer.exe.config; without a key there, the
// EncyptKey of the appSettings.json beside the exe is used. The login program's endpoints
// (LoginApi.cs) take --logindata, --projects, --records, --winvestkey and --telegramtoken the same way.
using JalbeBex.Util;
using Microsoft.Extensions.Configuration;
using ConfigurationManager = System.Configuration.ConfigurationManager;

namespace WebApiServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            SQLitePCL.Batteries_V2.Init();
            string key = Setting(args, "key", false);
            if (key == "")
            {
                key = new ConfigurationBuilder()
                    .AddJsonFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appSettings.json"))
                    .Build()["EncyptKey"] ?? "";
            }
            // Decrypted with the same salt as ProjectBase does.
            ApiServer server = new ApiServer(Setting(args, "url", false), Setting(args, "db", true), Setting(args, "schema", true), SecurityUtil.Decode3DES(key, "w"));
            server.Run();
        }

        /// <summary>
        /// The argument --name, else the appSetting name; a configured path is taken relative to
        /// the exe's folder.
        /// </summary>
        internal static string Setting(string[] args, string name, bool isPath)
        {
            int i = Array.IndexOf(args, "--" + name);
            if (i >= 0 && i + 1 < args.Length)
            {
                return args[i + 1];
            }
            string value = ConfigurationManager.AppSettings[name] ?? "";
            return isPath ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value) : value;
        }
    }
}
