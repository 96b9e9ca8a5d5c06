using Newtonsoft.Json;

namespace JalbeBex.Util
{
    public static class FileUtil
    {
        /// <summary>
        /// The file's JSON as T, or default when the file does not exist.
        /// </summary>
        public static T ReadJsonFile<T>(string path)
        {
            if (!System.IO.File.Exists(path))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(System.IO.File.ReadAllText(path));
        }

        /// <summary>
        /// Overwrites the file with data as JSON.
        /// </summary>
        public static void WriteJsonFile(object data, string path)
        {
            System.IO.File.WriteAllText(path, JsonConvert.SerializeObject(data));
        }
    }
}
