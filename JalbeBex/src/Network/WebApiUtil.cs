using JalbeBex.Base;
using JalbeBex.Util;
using Newtonsoft.Json;
using System.Globalization;
using System.Net.Http;
using System.Text;

namespace JalbeBex.Network
{
    public static class WebApiUtil
    {
        /// <summary>
        /// How far a token's time may be from now, in minutes, either way.
        /// </summary>
        public static int TokenValidMinutes = 10;

        /// <summary>
        /// POSTs the model as JSON and reads the JSON reply into T. A failed call comes back as a T
        /// with errMsg set, never as null or an exception.
        /// </summary>
        public static T CallPostModel<T>(string url, object model) where T : ApiModelBase, new()
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                {
                    var content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
                    var response = client.PostAsync(url, content).Result;
                    string body = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        return new T { errMsg = (int)response.StatusCode + " " + response.ReasonPhrase + " " + body };
                    }
                    return JsonConvert.DeserializeObject<T>(body) ?? new T { errMsg = "No reply: " + url };
                }
            }
            catch (Exception ex)
            {
                return new T { errMsg = (ex.InnerException ?? ex).Message };
            }
        }

        /// <summary>
        /// "" when the token decrypts with key to a time within TokenValidMinutes of now, otherwise
        /// the reason.
        /// </summary>
        public static string ValidToken(string token, string key)
        {
            if (string.IsNullOrEmpty(token))
            {
                return "Token 不可為空";
            }
            DateTime tokenTime;
            try
            {
                tokenTime = DateTime.ParseExact(SecurityUtil.Decode3DES(token, key), "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return "Token 錯誤";
            }
            if (Math.Abs((DateTime.Now - tokenTime).TotalMinutes) > TokenValidMinutes)
            {
                return "Token 已過期";
            }
            return "";
        }
    }
}
