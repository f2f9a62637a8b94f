using System;
using System.IO.Ports;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OpenTK;
using Newtonsoft.Json;

namespace LoRa
{
    public partial class Form1 : Form
    {
        static string gSpRspStr = "";

        private void CK_MALF_NO_ANS_TO_JOIN_REQ_CheckedChanged(object sender, EventArgs e)
        {
            set_malfunction_ind();
#if !debug_with_VERSION_INFO_IND
            send_malfunction_no_ans_to_jr();
#endif
        }

        private void CK_MALF_NO_ANS_TO_MAC_CMD_CheckedChanged(object sender, EventArgs e)
        {
            set_malfunction_ind();
#if !debug_with_VERSION_INFO_IND
            send_malfunction_no_ans_to_mc();
#endif
        }


        private void CK_MALF_NO_ANS_TO_CONFIR_UP_CheckedChanged(object sender, EventArgs e)
        {
            set_malfunction_ind();
#if !debug_with_VERSION_INFO_IND
            send_malfunction_no_ans_to_cu();
#endif
        }

        private void CB_NRT_INIT_RX_G_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_NST_INIT_RX_G.SelectedIndex = CB_NRT_INIT_RX_G.SelectedIndex;

            Module1.disp_init_g_text(LB_RWC5020x.Text, CB_NST_INIT_RX_G, LB_NST_RX_GAIN);

            changed_nst_params();

            set_cur_rx_gain_stat();
        }

        private void CB_NRT_RX_AGC_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_RX_AGC.SelectedIndex = CB_NRT_RX_AGC.SelectedIndex;
        }

        private void CK_SAME_AS_APPKEY_CheckedChanged(object sender, EventArgs e)
        {
            TB_GEN_APP_KEY.Enabled = !CK_SAME_AS_APPKEY.Checked ? true : false;
            if(CK_SAME_AS_APPKEY.Checked)
            {
                TB_GEN_APP_KEY.Text = TB_KEY_VALUE_APP.Text;
            }
        }

        private void BT_SAVE_FT_Click(object sender, EventArgs e)
        {
            save_fuota_params_ini();
        }

        private void TB_KEY_VALUE_APP_TextChanged(object sender, EventArgs e)
        {
            if (CK_SAME_AS_APPKEY.Checked)
            {
                TB_GEN_APP_KEY.Text = TB_KEY_VALUE_APP.Text;
            }
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
        {
            if (e)
            {

                try
                {
                    this.izi();
                }
                finally
                {
                    base.Dispose(e);
                }
            }
            else
            {
                base.Dispose(e);
            }
        }

        private static byte[] sendBytes = new byte[2048];
        private static byte[] rcv_msg = new byte[1024];

        private static bool gResize_create_dut_win = false;


        private delegate void InvokeDelegate();
        private delegate void AddChartDelegate(int idx,int val);
        private delegate void MyInvokeDelegate();
        private delegate void SetTextDelegate(int flag, string text);
    }
}
