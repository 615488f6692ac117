/*
 * Static helpers for the mod: in-game messages through TaleWorlds' InformationManager, reflective
 * reads of instance methods and fields by name, including non-public ones, and Base64 and MD5
 * conversions of strings, bytes and files. Text is encoded as UTF-8 for both Base64 and hashing.
 * MD5 digests from either a file or a string pass through MD5ByteToString, so both produce the
 * same lowercase hex form.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;

using System.Security.Cryptography;  

using TaleWorlds.Library;

namespace Common
{
    public class Utils
    {
        public static string HarmonyId = "mod.bannerlord.peanut";
        public static double GetTimeStamp()
        {
            //  用JS中获取的时间戳，与C#返回的不是一个数字，所以此方法不准备使用
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Convert.ToInt64 rounds the fractional milliseconds to the nearest whole number, and
            // the result is then widened back to double.
            return Convert.ToInt64(ts.TotalMilliseconds);
        }

        public static void DisplayMessage(string msg)
        {
            InformationManager.DisplayMessage(new InformationMessage(msg));
        }

        public static void DisplayMessage(string msg, uint color)
        {
            InformationManager.DisplayMessage(new InformationMessage(msg, Color.FromUint(color)));
        }

        public static T InvokeMethod<T>(object instance, string method, object[] parameters)
        {
            var bindFlags = BindingFlags.Instance |
                            BindingFlags.Public |
                            BindingFlags.NonPublic;

            // If no method has this name, methodInfo is null and Invoke throws
            // NullReferenceException. Several overloads with the name make GetMethod throw
            // AmbiguousMatchException. Private methods declared on base types are not found.
            var methodInfo = instance.GetType().GetMethod(method, bindFlags);

            // A void method returns null here. Value-type results are unboxed by the cast, so T
            // must match exactly.
            return (T)methodInfo.Invoke(instance, parameters);
        }

        public static T InvokeField<T>(object instance, string field)
        {
            var bindFlags = BindingFlags.Instance |
                            BindingFlags.Public |
                            BindingFlags.NonPublic;
            var fieldInfo = instance.GetType().GetField(field, bindFlags);

            return (T)fieldInfo.GetValue(instance);
        }

        public static byte[] Base64ToBytes(string str)
        {
            return Convert.FromBase64String(str);
        }

        public static string Base64ToString(string str)
        {
            // Malformed Base64 throws FormatException from Convert.FromBase64String.
            return Encoding.UTF8.GetString(Base64ToBytes(str));
        }

        public static string BytesToBase64(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

        public static string StringToBase64(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        public static string FileToBase64(string filePath)
        {
            return BytesToBase64(File.ReadAllBytes(filePath));
        }

        public static string FileToMD5(string filePath)
        {

            // FileMode.Open throws if the file is missing; FileAccess.Read opens it for reading
            // only, so other readers and read-only files are no obstacle.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                return MD5ByteToString(md5.ComputeHash(fs));
            }
        }

        public static string StringToMD5(string str)
        {

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            
            return MD5ByteToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str)));
        }

        public static string MD5ByteToString(byte[] bytes) {
            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < bytes.Length; i++)
            {
                // Format "x2" gives two lowercase hex digits per byte, so 0x0A becomes "0a" and a
                // 16-byte MD5 digest becomes 32 characters.
                sb.Append(bytes[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
