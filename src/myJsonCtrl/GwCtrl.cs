/*
 * Declares a tree of plain public-field classes for gateway packet messages. LoraDnStr wraps one
 * downlink txpk entry, and LoraUpStr holds an array of uplink rxpk entries, each with its own Rsig
 * array, plus one rxstat block. GwCtrl keeps one of each beside a raw stream_Data string. It
 * implements IDisposable through a Dispose(bool) that calls an empty OnDispose.
 */
using System;
using System.Windows.Forms;

namespace myJsonCtrl
{
    public class GwCtrl : IDisposable
    {
        // Fields
        private string strData;
        private string ID;
        private double Node;
        private double jver;
        public string stream_Data;
        public LoraDnStr DnStrData;
        public LoraUpStr UpStrData;

        // Methods
        public GwCtrl()
        {
        }

        private void OnDispose()
        {
        }

        public string GetID()
        {
            return this.ID;
        }

        public double GetNode()
        {
            return this.Node;
        }

        /// <summary>
        /// Only a true argument reaches OnDispose, which does nothing, so disposing releases
        /// nothing; Dispose() still suppresses finalization.
        /// </summary>
        protected virtual void Dispose(bool e)
        {
            if (e)
            {
                this.OnDispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public class LoraDnStr
        {
            public LoraDnStr.TxPk txpk;

            public class TxPk
            {
                public bool imme;
                public float freq;
                public int powe;
                public int rfch;
                public string modu;
                public string datr;
                public string codr;
                public bool ipol;
                public int size;
                public string data;
                public bool ncrc;
            }
        }

        public class LoraUpStr
        {
            /// <summary>
            /// rxpk is an array and rxstat a single object, so one LoraUpStr carries any number of
            /// packet records but only one status block.
            /// </summary>
            public LoraUpStr.RxPk[] rxpk;
            public LoraUpStr.RxStat rxstat;

            public class RxPk
            {
                public string time;
                public uint tmst;
                public int rfch;
                public double freq;
                public int brd;
                public int aesk;
                public int stat;
                public string modu;
                public string datr;
                public string codr;
                public double rssi;
                public double lsnr;
                public int jver;
                public string data;
                public int size;
                /// <summary>
                /// Each packet may list several Rsig records, each tagged with ant and chan.
                /// </summary>
                public LoraUpStr.RxPk.Rsig[] rsig;

                public class Rsig
                {
                    public int ant;
                    public int chan;
                    public double rssic;
                    public double lsnr;
                }
            }

            public class RxStat
            {
                public string time;
                public string boot;
                public float lati;
                public float lon;
                public int alti;
                public uint rxnb;
                public int rxok;
                public uint rxfw;
                public int ackr;
                public uint dwnb;
                public uint txnb;
                public uint lmok;
                public uint lmst;
                public uint lmnw;
                public uint lpps;
                public int temp;
                public uint fpga;
                public uint dsp;
                public string hal;
            }
        }
    }
}
