// The program's files name this class ini.
global using ini = myini.INI;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace myini
{
    /// <summary>
    /// Keeps a whole ini file in memory as an array of lines plus the indexes of its section
    /// headers, and serves reads, writes and deletes against that array. A header is any line
    /// starting with '['; its body runs from the next line up to the following header or the end. A
    /// section matches only a line exactly equal to [section], and a key only the exact text before
    /// the first '=', with no trimming or case folding. writeINI and delINI change memory only;
    /// saveINI, Dispose or IniWriteValue put the array on disk.
    /// </summary>
    public class INI : IDisposable
    {
        // Fields
        private string[] data;
        /// <summary>
        /// data holds the file's lines in order. On a new instance it stays null when the file does
        /// not exist, until the first write.
        /// </summary>
        private string patch;
        /// <summary>
        /// Ascending line indexes of every header line in data, kept in step by a full rescan after
        /// each insert or delete.
        /// </summary>
        private int[] posSection;
        /// <summary>
        /// Set by writeINI and delINI whenever they change data.
        /// </summary>
        private bool isEdit;

        // Methods
        public INI()
        {
        }

        /// <summary>
        /// Opens fullPatch at once, the same as calling INIFile on a new instance.
        /// </summary>
        public INI(string fullPatch)
        {
            this.INIFile(fullPatch);
        }

        /// <summary>
        /// Opens the file: the program makes an INI with no path and then calls this.
        /// </summary>
        public void INIFile(string fullPatch)
        {
            this.isEdit = false;
            this.patch = fullPatch;
            // A missing file is not an error: on a new instance, reads then return their defaults,
            // and the first write builds the array from scratch.
            if (File.Exists(this.patch))
            {
                this.data = File.ReadAllLines(this.patch, Encoding.UTF8);
                // Makes two passes over the lines: the first counts headers to size posSection,
                // the second records their indexes.
                int sectionCount = 0;
                for (int i = 0; i < this.data.Length; i++)
                {
                    if (this.data[i].Length > 0 && this.data[i][0] == '[')
                    {
                        sectionCount += 1;
                    }
                }
                this.posSection = new int[sectionCount];
                int sectionIdx = 0;
                for (int i = 0; i < this.data.Length; i++)
                {
                    if (this.data[i].Length > 0 && this.data[i][0] == '[')
                    {
                        this.posSection[sectionIdx] = i;
                        sectionIdx += 1;
                    }
                }
            }
        }

        private void OnDispose()
        {
            this.OnFinalize();
        }

        private void OnFinalize()
        {
            this.saveINI();
        }

        public void saveINI()
        {
            // Nothing is written unless a write or delete changed the array. The file is then
            // replaced in one write, each line followed by a newline; IniWriteValue saves after
            // every write.
            if (this.isEdit)
            {
                File.WriteAllLines(this.patch, this.data, Encoding.UTF8);
            }
            this.isEdit = false;
        }

        /// <summary>
        /// Numbers are stored with ToString() under the current culture, the same culture the typed
        /// reads parse with.
        /// </summary>
        public void writeINI(string section, string name, decimal value)
        {
            this.writeINI(section, name, value.ToString());
        }

        public void writeINI(string section, string name, int value)
        {
            int intValue = value;
            this.writeINI(section, name, intValue.ToString());
        }

        public void writeINI(string section, string name, double value)
        {
            double dblValue = value;
            this.writeINI(section, name, dblValue.ToString());
        }

        public void writeINI(string section, string name, string value)
        {
            int sec = 0;
            // Stops at the first line equal to [section], so a later duplicate section is never
            // searched; sec reaches posSection.Length when no header matches.
            while (this.posSection != null && sec < this.posSection.Length && this.data[this.posSection[sec]] != ("[" + section + "]"))
            {
                sec += 1;
            }
            if (this.posSection != null && sec < this.posSection.Length)
            {
                string key = "";
                bool notFound = true;
                // Searches only this section's body, from the line after the header to the next
                // header or the end of data.
                int line = (this.posSection[sec] + 1);
                int end = (((this.posSection.Length - 1) != sec) ? this.posSection[(sec + 1)] : this.data.Length);
                while (line < end && key != name)
                {
                    int pos = 0;
                    key = "";
                    // Collects the characters before the first '=': for "Baud=115200", key becomes
                    // "Baud" and pos stops on the '='. Spaces before the '=' stay part of the key.
                    while ((this.data[line].Length - 1) > pos && this.data[line][pos] != '=')
                    {
                        key = key + this.data[line][pos];
                        pos += 1;
                    }
                    // Only the first matching line is rewritten as name=value; the loop then ends
                    // because key equals name.
                    if (key == name)
                    {
                        notFound = false;
                        this.isEdit = true;
                        this.data[line] = (name + "=" + value);
                    }
                    else
                    {
                        line += 1;
                    }
                }
                // After a full miss, line equals end, so the new key goes last in the section,
                // just before the next header. Example: with headers at 0 and 3, a new key in the
                // first section lands at index 3 and the second header moves to 4.
                if (notFound)
                {
                    this.isEdit = true;
                    string[] oldData = this.data;
                    this.data = new string[(oldData.Length + 1)];
                    int oldIdx = 0;
                    for (int i = 0; i < this.data.Length; i++)
                    {
                        if (i != line)
                        {
                            this.data[i] = oldData[oldIdx];
                            oldIdx += 1;
                        }
                        else
                        {
                            this.data[i] = (name + "=" + value);
                        }
                    }
                    // The rescan puts the shifted header indexes back into posSection; its length
                    // is unchanged because a key line is not a header.
                    this.posSection = new int[this.posSection.Length];
                    int sectionIdx = 0;
                    for (int i = 0; i < this.data.Length; i++)
                    {
                        if (this.data[i].Length > 0 && this.data[i][0] == '[')
                        {
                            this.posSection[sectionIdx] = i;
                            sectionIdx += 1;
                        }
                    }
                }
            }
            else
            {
                // For a missing section, a header and the key are appended as two new lines at the
                // end, and posSection grows by one.
                this.isEdit = true;
                if (this.data != null)
                {
                    string[] oldData = this.data;
                    this.data = new string[(oldData.Length + 2)];
                    int idx = 0;
                    for (; idx < oldData.Length; idx++)
                    {
                        this.data[idx] = oldData[idx];
                    }
                    this.data[idx] = ("[" + section + "]");
                    idx += 1;
                    this.data[idx] = (name + "=" + value);
                    this.posSection = new int[this.posSection.Length + 1];
                    int sectionIdx = 0;
                    for (int i = 0; i < this.data.Length; i++)
                    {
                        if (this.data[i].Length > 0 && this.data[i][0] == '[')
                        {
                            this.posSection[sectionIdx] = i;
                            sectionIdx += 1;
                        }
                    }
                }
                else
                {
                    // When no file was loaded and nothing has been written yet, data becomes just
                    // the new header and key.
                    this.data = new string[2];
                    this.posSection = new int[1];
                    this.posSection[0] = 0;
                    this.data[0] = ("[" + section + "]");
                    this.data[1] = (name + "=" + value);
                }
            }
        }

        /// <summary>
        /// The typed reads pass the default as text and convert whatever comes back with Convert. A
        /// stored value that does not parse, including an empty one, throws rather than falling
        /// back to the default.
        /// </summary>
        public decimal readINI(string section, string name, decimal value)
        {
            return Convert.ToDecimal(this.readINI(section, name, value.ToString()));
        }

        public int readINI(string section, string name, int value)
        {
            int intValue = value;
            return Convert.ToInt32(this.readINI(section, name, intValue.ToString()));
        }

        public double readINI(string section, string name, double value)
        {
            double dblValue = value;
            return Convert.ToDouble(this.readINI(section, name, dblValue.ToString()));
        }

        public string readINI(string section, string name, string value)
        {
            int sec = 0;
            while (this.posSection != null && sec < this.posSection.Length && this.data[this.posSection[sec]] != ("[" + section + "]"))
            {
                sec += 1;
            }
            if (this.posSection != null && sec < this.posSection.Length)
            {
                string key = "";
                int line = (this.posSection[sec] + 1);
                int end = (((this.posSection.Length - 1) != sec) ? this.posSection[(sec + 1)] : this.data.Length);
                while (line < end && key != name)
                {
                    int pos = 0;
                    key = "";
                    while ((this.data[line].Length - 1) > pos && this.data[line][pos] != '=')
                    {
                        key = key + this.data[line][pos];
                        pos += 1;
                    }
                    if (key == name)
                    {
                        string result = "";
                        while (true)
                        {
                            pos += 1;
                            if (this.data[line].Length <= pos)
                            {
                                break;
                            }
                            result = result + this.data[line][pos];
                        }
                        return result;
                    }
                    line += 1;
                }
            }
            // Reached when the section or the key is missing; the caller's default comes back
            // unchanged.
            return value;
        }

        /// <summary>
        /// Removes the first line holding name in the section and shrinks data by one. A missing
        /// section or key changes nothing and leaves isEdit as it was. The removal stays in memory
        /// until saveINI runs.
        /// </summary>
        public void delINI(string section, string name)
        {
            int sec = 0;
            while (this.posSection != null && sec < this.posSection.Length && this.data[this.posSection[sec]] != ("[" + section + "]"))
            {
                sec += 1;
            }
            if (this.posSection != null && sec < this.posSection.Length)
            {
                string key = "";
                int line = (this.posSection[sec] + 1);
                int end = (((this.posSection.Length - 1) != sec) ? this.posSection[(sec + 1)] : this.data.Length);
                while (line < end && key != name)
                {
                    int pos = 0;
                    key = "";
                    while ((this.data[line].Length - 1) > pos && this.data[line][pos] != '=')
                    {
                        key = key + this.data[line][pos];
                        pos += 1;
                    }
                    if (key == name)
                    {
                        this.isEdit = true;
                        string[] oldData = this.data;
                        this.data = new string[(oldData.Length - 1)];
                        int newIdx = 0;
                        for (int i = 0; i < oldData.Length; i++)
                        {
                            if (i != line)
                            {
                                this.data[newIdx] = oldData[i];
                                newIdx += 1;
                            }
                        }
                        // Each header after the removed line moves up one index, so all headers
                        // are rescanned.
                        this.posSection = new int[this.posSection.Length];
                        int sectionIdx = 0;
                        for (int i = 0; i < this.data.Length; i++)
                        {
                            if (this.data[i].Length > 0 && this.data[i][0] == '[')
                            {
                                this.posSection[sectionIdx] = i;
                                sectionIdx += 1;
                            }
                        }
                    }
                    else
                    {
                        line += 1;
                    }
                }
            }
        }

        /// <summary>
        /// The program's reads and writes. A read with no default gives "" for a missing key. Each
        /// write is saved to the file at once, so the next INI opened on the same path reads it
        /// back.
        /// </summary>
        public string IniReadValue(string section, string key) { return this.readINI(section, key, ""); }
        public string IniReadValue(string section, string key, string value) { return this.readINI(section, key, value); }
        public int IniReadValue(string section, string key, int value) { return this.readINI(section, key, value); }
        public double IniReadValue(string section, string key, double value) { return this.readINI(section, key, value); }
        public decimal IniReadValue(string section, string key, decimal value) { return this.readINI(section, key, value); }
        /// <summary>
        /// Convert.ToBoolean accepts True or False in any letter case; other text throws.
        /// </summary>
        public bool IniReadValue(string section, string key, bool value) { return Convert.ToBoolean(this.readINI(section, key, value.ToString())); }
        public uint IniReadValue(string section, string key, uint value) { return Convert.ToUInt32(this.readINI(section, key, value.ToString())); }

        public void IniWriteValue(string section, string key, string value) { this.writeINI(section, key, value); this.saveINI(); }
        public void IniWriteValue(string section, string key, int value) { this.writeINI(section, key, value); this.saveINI(); }
        public void IniWriteValue(string section, string key, double value) { this.writeINI(section, key, value); this.saveINI(); }
        public void IniWriteValue(string section, string key, decimal value) { this.writeINI(section, key, value); this.saveINI(); }
        /// <summary>
        /// Booleans are written as True or False, which the bool read parses back.
        /// </summary>
        public void IniWriteValue(string section, string key, bool value) { this.writeINI(section, key, value.ToString()); this.saveINI(); }

        /// <summary>
        /// Both branches end in saveINI, so disposing writes any edits from writeINI or delINI that
        /// were not yet saved.
        /// </summary>
        protected virtual void Dispose(bool e)
        {
            if (e)
            {
                this.OnDispose();
            }
            else
            {
                this.OnFinalize();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
