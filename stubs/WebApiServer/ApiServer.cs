// Part of the WebApiServer stand-in (see Program.cs): the HTTP loop, the table of endpoints by path
// and the SQLite database they share. Each group of endpoints registers its paths from the
// constructor and lives in its own file (DbGateway.cs for the DB gateway).
using JalbeBex.Base;
using JalbeBex.Network;
using JalbeBex.Util;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using System.Net;
using System.Text;

namespace WebApiServer
{
    public partial class ApiServer
    {
        /// <summary>
        /// Handler of each endpoint by its path without the leading slash, in any letter case.
        /// </summary>
        private readonly Dictionary<string, Action<HttpListenerContext>> routes = new Dictionary<string, Action<HttpListenerContext>>(StringComparer.OrdinalIgnoreCase);
        private readonly HttpListener listener = new HttpListener();
        private readonly string url;
        /// <summary>
        /// The decrypted EncyptKey that the time tokens are made and checked with.
        /// </summary>
        private readonly string encyptKey;
        private readonly SqliteConnection db;

        public ApiServer(string url, string dbPath, string schemaPath, string encyptKey)
        {
            this.url = url;
            this.encyptKey = encyptKey;
            bool isNew = !File.Exists(dbPath);
            db = new SqliteConnection("Data Source=" + dbPath);
            db.Open();
            if (isNew)
            {
                using (SqliteCommand command = db.CreateCommand())
                {
                    command.CommandText = File.ReadAllText(schemaPath);
                    command.ExecuteNonQuery();
                }
            }
            listener.Prefixes.Add(url);

            RegisterDbGateway();
            RegisterLogin();
        }

        /// <summary>
        /// Serves one request at a time until the process ends.
        /// </summary>
        public void Run()
        {
            listener.Start();
            Console.WriteLine("Listening on " + url);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    if (routes.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out Action<HttpListenerContext> handler))
                    {
                        handler(context);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        /// <summary>
        /// The JSON body of the request as T.
        /// </summary>
        private static T ReadModel<T>(HttpListenerContext context)
        {
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
            }
        }

        private static void WriteModel(HttpListenerContext context, object model)
        {
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(model));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        /// <summary>
        /// Reads the request as TIn and answers with a TOut. A request whose token does not hold
        /// with key gets the reason in errMsg; otherwise work fills the answer, the text of an
        /// exception it throws goes to errMsg, and an answer without errMsg gets a fresh token.
        /// </summary>
        private void Answer<TIn, TOut>(HttpListenerContext context, string key, Action<TIn, TOut> work)
            where TIn : ApiModelBase where TOut : ApiModelBase, new()
        {
            TIn request = ReadModel<TIn>(context);
            TOut response = new TOut();
            response.errMsg = WebApiUtil.ValidToken(request.Token, key);
            if (response.errMsg == "")
            {
                try
                {
                    work(request, response);
                }
                catch (Exception ex)
                {
                    response.errMsg = ex.Message;
                }
                if (response.errMsg == "")
                {
                    response.Token = NewToken();
                }
            }
            WriteModel(context, response);
        }

        /// <summary>
        /// A time token made as the callers make theirs.
        /// </summary>
        private string NewToken()
        {
            return SecurityUtil.Encode3DES(DateUtil.GetNowDateTime(), encyptKey);
        }
    }
}
