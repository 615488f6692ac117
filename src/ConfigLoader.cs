/*
 * Loads a JSON settings object of type T from ModuleData/config.json, two directories above the
 * folder of the assembly that defines T, and exposes it through one lazily created instance per T.
 * The constructor runs LoadConfig, which under _lock deserializes the file, writes a fresh new T()
 * to disk when the file is absent, and falls back to new T() on any error. SaveConfig writes the
 * current object back to the same path under the same lock. Reload repeats the load, replacing the
 * object that Config returns.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web.Script.Serialization;

namespace Common
{
    public class ConfigLoader<T> where T : class, new()
    {
        
        // Thread-safe lazy initialization
        private static readonly Lazy<ConfigLoader<T>> _instance = 
            new Lazy<ConfigLoader<T>>(() => new ConfigLoader<T>());
            
        private readonly object _lock = new object();
        private T _config;
        /// <summary>
        /// Computed once per loader. When Location is empty, the CodeBase URI is used instead, and
        /// unescaping turns %20 into spaces. For example, X/bin/Win64/Mod.dll yields
        /// X/ModuleData/config.json.
        /// </summary>
        private Lazy<string> _filePath = new Lazy<string>(() =>
        {
            var assembly = typeof(T).Assembly;
            string assemblyPath;
            
            if (!String.IsNullOrEmpty(assembly.Location))
            {
                assemblyPath = assembly.Location;
            }
            else
            {
                var uri = new Uri(assembly.CodeBase);
                assemblyPath = Uri.UnescapeDataString(uri.AbsolutePath);
            }
            
            var configPath = Path.GetDirectoryName(assemblyPath) + "/../../ModuleData/config.json";
            // DirectoryInfo.FullName collapses the "../.." segments into an absolute path.
            return new DirectoryInfo(configPath).FullName;
        });

        public static ConfigLoader<T> Instance => _instance.Value;
        
        public T Config => _config;

        // 私有构造函数加载配置
        private ConfigLoader()
        {
            LoadConfig();
        }

        public string GetFilePath() {
            return _filePath.Value;
        }

        public string GetModNameFromPath()
        {
            // For X/Modules/Foo/ModuleData/config.json, two GetDirectoryName calls give
            // X/Modules/Foo, so the result is "Foo".
            return Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(GetFilePath())));
        }

        private void LoadConfig()
        {
            lock(_lock) {
                var filePath = this.GetFilePath();
                try
                {
                    if (!File.Exists(filePath))
                    {
                        _config = new T();
                        // SaveConfig locks _lock again on the same thread, which Monitor allows
                        // because it is reentrant.
                        SaveConfig();
                        return;
                    }

                    // 读取并反序列化
                    string json = File.ReadAllText(filePath);
                    var serializer = new JavaScriptSerializer();
                    // Input such as the JSON text null deserializes to null, which is replaced by
                    // a default object.
                    _config = serializer.Deserialize<T>(json) ?? new T();
                    Console.WriteLine("加载配置文件成功: " + filePath);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("加载配置文件失败: " + ex.Message);
                    _config = new T();
                }
            }
        }

        // 保存配置
        public void SaveConfig()
        {
            lock(_lock) {
                var filePath = this.GetFilePath();
                try
                {
                    var serializer = new JavaScriptSerializer();
                    var json = serializer.Serialize(_config);
                    File.WriteAllText(filePath, json);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("保存配置文件失败: " + ex.Message);
                }
            }
        }

        // 重载配置
        public void Reload()
        {
            LoadConfig();
        }
    }
}
