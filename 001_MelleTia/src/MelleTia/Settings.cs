/*
 * Keeps named settings in an in-memory dictionary and stores them as encrypted JSON in a file
 * under the machine-wide application data folder. The constructor calls Load, so saved values are
 * read when the object is created. SetValue, GetValue and RemoveValue change only memory, and
 * changes reach disk only when Save is called. The public methods catch any exception and report
 * failure by returning false, or null for GetValue, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;

using Newtonsoft.Json.Linq;


namespace MelleTia
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Newtonsoft.Json;


    public class Settings {
        Dictionary<string, object> settings = new Dictionary<string, object>();
        string settingsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"/" + App.Name + @"/Settings.dta";
        public Settings() {
            Load();
        }
        public bool SetValue(string Name, object Value) {
            try {
                // Indexer assignment adds a new name or overwrites an existing one, so a repeated
                // name replaces its earlier value.
                settings[Name] = Value;
            } catch {
                return false;
            }
            return true;
        }
        public object GetValue(string Name) {
            try {
                object R;
                // A missing name yields null, which looks the same as a stored null value.
                if (settings.TryGetValue(Name, out R)) return R;
                else return null;
            } catch {
                return null;
            }
        }
        public bool RemoveValue(string Name) {
            try {
                // Removing a name that is absent still returns true.
                if (settings.ContainsKey(Name)) settings.Remove(Name);
            } catch {
                return false;
            }
            return true;
        }
        public bool Save() {
            try {
                FileInfo F = new FileInfo(settingsPath);
                // Creating the folder on the first save lets the FileStream below open the file.
                if (F.Directory.Exists == false) F.Directory.Create();
                String Json = JsonConvert.SerializeObject(settings);

                // FileMode.Create empties any existing file; it then holds the encrypted JSON that
                // Load decrypts.
                using (FileStream FileStream = new FileStream(settingsPath, FileMode.Create)) {
                    byte[] byteArray = Crypto.Encrypt(Json);
                    FileStream.Write(byteArray, 0, byteArray.Length);
                    FileStream.Close();
                }

            } catch {
                return false;
            }
            return true;
        }
        public bool Load() {
            try {
                if (File.Exists(settingsPath)) {
                    using (FileStream FileStream = new FileStream(settingsPath, FileMode.Open)) {
                        // The buffer is sized from the stream length so the whole file is read in
                        // one pass.
                        byte[] byteArray = new byte[FileStream.Length];
                        FileStream.Read(byteArray, 0, byteArray.Length);
                        FileStream.Close();
                        String Json = Crypto.Decrypt(byteArray);
                        // The loaded dictionary replaces the current one, so values not in the
                        // file are dropped.
                        settings = JsonConvert.DeserializeObject<Dictionary<string, object>>(Json);
                    }
                } else settings = new Dictionary<string, object>();
            } catch {
                // If reading or decrypting fails, the dictionary keeps its previous contents.
                return false;
            }
            return true;
        }
    }
}
