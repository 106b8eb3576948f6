using System;
using System.IO;
using Newtonsoft.Json;

namespace MelleTia.Classes
{
    /// <summary>
    /// The keys that the program's encryption and its server check use. They come from
    /// ReferenceKey.json beside the program, a plain settings file that ships with it; without that
    /// file every value is empty.
    /// </summary>
    public class ReferenceKey
    {
        public string Token { get; set; } = string.Empty;
        public string Key { get; set; } = string.Empty;
        public string IV { get; set; } = string.Empty;
        public string new_Token { get; set; } = string.Empty;
        public string BASE_URL_VERSION { get; set; } = string.Empty;

        public static ReferenceKey keysValue { get; } = Load();

        private static ReferenceKey Load()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "ReferenceKey.json");
            if (File.Exists(path) == false)
                return new ReferenceKey();
            return JsonConvert.DeserializeObject<ReferenceKey>(File.ReadAllText(path)) ?? new ReferenceKey();
        }
    }
}
