/*
 * Checks that a packet-forwarder upstream JSON with one rxpk entry, deserialized by Json.NET into
 * GwCtrl.LoraUpStr and stored in a GwCtrl's UpStrData, keeps its frequency, data-rate text and
 * RSSI.
 */
using myJsonCtrl;
using Newtonsoft.Json;
using Xunit;

namespace PritaVel.Tests
{
    public class GwCtrlTests
    {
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
