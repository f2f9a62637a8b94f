using System.IO;
using myini;
using myJsonCtrl;
using Newtonsoft.Json;
using Xunit;

namespace PritaVel.Tests
{
    public class SharedFilesTests
    {
        [Fact]
        public void Ini_value_written_is_read_back_from_the_file()
        {
            string path = Path.Combine(Path.GetTempPath(), "pv_ini_" + Path.GetRandomFileName() + ".ini");
            using (INI ini = new INI(path))
            {
                ini.writeINI("UTIL_ENV", "IP_ADDR", "127.0.0.1");
                ini.writeINI("UTIL_ENV", "PORT", 5001);
            }
            INI again = new INI(path);
            Assert.Equal("127.0.0.1", again.readINI("UTIL_ENV", "IP_ADDR", "none"));
            Assert.Equal(5001, again.readINI("UTIL_ENV", "PORT", 0));
            Assert.Equal("none", again.readINI("UTIL_ENV", "MISSING", "none"));
            File.Delete(path);
        }

        [Fact]
        public void GwCtrl_reads_a_packet_forwarder_rxpk()
        {
            string json = "{\"rxpk\":[{\"tmst\":3512348611,\"freq\":868.1,\"rfch\":0,\"stat\":1,\"modu\":\"LORA\",\"datr\":\"SF7BW125\",\"codr\":\"4/5\",\"rssi\":-35.5,\"lsnr\":5.1,\"size\":4,\"data\":\"AAECAw==\"}]}";
            GwCtrl gw = new GwCtrl();
            gw.UpStrData = JsonConvert.DeserializeObject<GwCtrl.LoraUpStr>(json);
            Assert.Single(gw.UpStrData.rxpk);
            Assert.Equal(868.1, gw.UpStrData.rxpk[0].freq);
            Assert.Equal("SF7BW125", gw.UpStrData.rxpk[0].datr);
            Assert.Equal(-35.5, gw.UpStrData.rxpk[0].rssi);
        }
    }
}
