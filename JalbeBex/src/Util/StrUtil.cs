namespace JalbeBex.Util
{
    public static class StrUtil
    {
        private static readonly Random random = new Random();
        private const string RandomChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// The value as text, or defaultValue when it is null or DBNull.
        /// </summary>
        public static string CheckNull(object value, string defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return value.ToString();
        }

        /// <summary>
        /// Random letters and digits only, so the result never holds a separator such as "|" or "-".
        /// </summary>
        public static string GenRandom(int length)
        {
            char[] chars = new char[length];
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    chars[i] = RandomChars[random.Next(RandomChars.Length)];
                }
            }
            return new string(chars);
        }
    }
}
