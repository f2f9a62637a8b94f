/*
 * Checks that values written through one INI object reach the file on disk without any save call,
 * so a second INI object on the same path reads back a string, an int and a bool.
 */
using System.IO;
using myini;
using Xunit;

namespace PritaVel.Tests
{
    public class IniTests
    {
        [Fact]
        public void Project_ini_written_by_IniWriteValue_is_read_by_the_next_open()
        {
            string path = Path.Combine(Path.GetTempPath(), "pv_prj_" + Path.GetRandomFileName() + ".ini");
            // As the program does: a new ini, INIFile, writes, and the object is dropped unsaved.
            INI w = new INI();
            w.INIFile(path);
            w.IniWriteValue("UTIL_ENV", "IP_ADDR", "127.0.0.1");
            w.IniWriteValue("PERF_SENS_TEST_COND", "REGION", 3);
            w.IniWriteValue("UTIL_ENV", "CK_SPY", true);

            INI r = new INI();
            r.INIFile(path);
            // Each default differs from the value written, so a passing read shows the value came
            // from the file and not from the fallback.
            Assert.Equal("127.0.0.1", r.IniReadValue("UTIL_ENV", "IP_ADDR", "192.168.0.33"));
            Assert.Equal(3, r.IniReadValue("PERF_SENS_TEST_COND", "REGION", 0));
            Assert.True(r.IniReadValue("UTIL_ENV", "CK_SPY", false));
            Assert.Equal("", r.IniReadValue("TESTED_ITEM_INFO_EU", "MISSING"));
            File.Delete(path);
        }
    }
}
