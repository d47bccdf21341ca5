// Stand-in for the mod loader's settings file: "[Section]" lines, a "#" line with each entry's
// description, and "Key = value" lines.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly string path;
        private readonly List<string> lines = new List<string>();

        public ConfigFile(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                lines.AddRange(File.ReadAllLines(path));
            }
        }

        /// <summary>
        /// Reads the key's value from the section. A key the file lacks is written there with its
        /// description and default, and the file is saved; a value that cannot be read gives the
        /// default.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            string current = null;
            int end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2);
                }
                else if (current == section && !line.StartsWith("#") && equals >= 0
                         && line.Substring(0, equals).Trim() == key)
                {
                    try
                    {
                        return new ConfigEntry<T>((T)converter.ConvertFromInvariantString(line.Substring(equals + 1).Trim()));
                    }
                    catch (Exception)
                    {
                        return new ConfigEntry<T>(defaultValue);
                    }
                }
                if (current == section)
                {
                    end = i + 1;
                }
            }

            if (end < 0)
            {
                lines.Add($"[{section}]");
                end = lines.Count;
            }
            lines.InsertRange(end, new[] { "# " + description, $"{key} = {converter.ConvertToInvariantString(defaultValue)}", "" });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return new ConfigEntry<T>(defaultValue);
        }
    }

    public class ConfigEntry<T>
    {
        public ConfigEntry(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
