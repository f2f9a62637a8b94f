/*
 * Settings and state of the non-signalling utility tests, held by the main form as nst: the MFG
 * test (gMfg_), the signal generator (gNst_Sg_) and the signal analyzer (gNst_Sa_), each with a
 * _back copy of its default that the reset buttons restore, and the FUOTA certification (gFotc_)
 * and FUOTA-with-tester (gFotr_) parameters with the encoded firmware buffer. The MFG_ numbers
 * are the states read from the tester and the columns of the MFG grid; the NST_ numbers are the
 * field positions of a non-signalling log line.
 */
namespace PritaVel
{
    public class nstCtrl
    {
        // MFG test
        public double gMfg_tx_pow = -10;
        public double gMfg_freq = 900;
        public double gMfg_ploss = 0;
        public int gMfg_rx_g = 1;
        public int gMfg_rx_gain_warn_to = 60;
        public int gMfg_sig_mode = 0;
        public int gMfg_network = 0;
        public int gMfg_sf = 0;
        public int gMfg_bw = 0;
        public int gMfg_cr = 0;
        public int gMfg_crc = 0;
        public int gMfg_tx_pol = 0;
        public int gMfg_rx_pol = 0;
        public double gMfg_tout = 1;
        public int gMfg_fsk_fm_dev = 50;
        public int gMfg_fsk_dr = 50;
        public int gMfg_fsk_swd_sz = 3;
        public int gMfg_pre_sz = 8;
        public double gMfg_tx_intv = 0.05;
        public int gMfg_pkt_num = 50;
        public int gMfg_pl_sz = 16;
        public double gMfg_per_cri = 0.1;
        public double gMfg_pow_ucri = 14;
        public double gMfg_pow_dcri = -30;
        public int gMfg_to = 5;
        public int gMfg_Rx_AGC = 0;
        /// <summary>
        /// FSK and payload strings for the MFG and SG modes, null until assigned, so reading Length
        /// before then throws NullReferenceException. As hex, N bytes take 2N digits.
        /// </summary>
        public string NST_MFG_FSK_SWORD;
        public string NST_MFG_PL;

        public double gMfg_tx_pow_back = -10;
        public double gMfg_freq_back = 900;
        public double gMfg_ploss_back = 0;
        public int gMfg_rx_g_back = 1;
        public int gMfg_rx_g_warn_to_back = 60;
        public int gMfg_sig_mode_back = 0;
        public int gMfg_network_back = 0;
        public int gMfg_sf_back = 0;
        public int gMfg_bw_back = 0;
        public int gMfg_cr_back = 0;
        public int gMfg_crc_back = 0;
        public int gMfg_tx_pol_back = 0;
        public int gMfg_rx_pol_back = 0;
        public double gMfg_tout_back = 1;
        public int gMfg_fsk_fm_dev_back = 50;
        public int gMfg_fsk_dr_back = 50;
        public int gMfg_fsk_sword_sz_back = 3;
        public int gMfg_pre_sz_back = 8;
        public double gMfg_tx_intv_back = 0.05;
        public int gMfg_pkt_num_back = 50;
        public int gMfg_pl_sz_back = 16;
        public double gMfg_per_cri_back = 0.1;
        public double gMfg_pow_ucri_back = 14;
        public double gMfg_pow_dcri_back = -30;
        public int gMfg_to_back = 5;

        // Signal generator
        public double gNst_Sg_tx_pow = -10;
        public double gNst_Sg_freq = 900;
        public double gNst_Sg_ploss = 0;
        public int gNst_Sg_rx_g = 1;
        public int gNst_Sg_sig_mode = 0;
        public int gNst_Sg_network = 0;
        public int gNst_Sg_sf = 0;
        public int gNst_Sg_bw = 0;
        public int gNst_Sg_cr = 0;
        public int gNst_Sg_crc = 0;
        public int gNst_Sg_tx_pol = 0;
        public int gNst_Sg_rx_pol = 0;
        public double gNst_Sg_tout = 1;
        public int gNst_Sg_fsk_fm_dev = 50;
        public int gNst_Sg_fsk_dr = 50;
        public int gNst_Sg_fsk_swd_sz = 3;
        public int gNst_Sg_pre_sz = 8;
        public double gNst_Sg_tx_intv = 0.05;
        public int gNst_Sg_pkt_num = 50;
        public int gNst_Sg_pl_sz = 16;
        public int gNst_Sg_Rx_AGC = 0;
        public int gNst_Sg_implicit_hd = 0;
        public int gNst_Sg_implicit_hd_cr = 0;
        public int gNst_Sg_implicit_hd_crc = 0;
        public int gNst_Sg_implicit_hd_sz = 0;
        public string NST_SG_FSK_SWORD;
        public string NST_SG_PL;

        public double gNst_Sg_tx_pow_back = -10;
        public double gNst_Sg_freq_back = 900;
        public double gNst_Sg_ploss_back = 0;
        public int gNst_Sg_rx_g_back = 1;
        public int gNst_Sg_sig_mode_back = 0;
        public int gNst_Sg_network_back = 0;
        public int gNst_Sg_sf_back = 0;
        public int gNst_Sg_bw_back = 0;
        public int gNst_Sg_cr_back = 0;
        public int gNst_Sg_crc_back = 0;
        public int gNst_Sg_tx_pol_back = 0;
        public int gNst_Sg_rx_pol_back = 0;
        public double gNst_Sg_tout_back = 1;
        public int gNst_Sg_fsk_fm_dev_back = 50;
        public int gNst_Sg_fsk_dr_back = 50;
        public int gNst_Sg_fsk_sword_sz_back = 3;
        public int gNst_Sg_pre_sz_back = 8;
        public double gNst_Sg_tx_intv_back = 0.05;
        public int gNst_Sg_pkt_num_back = 50;
        public int gNst_Sg_pl_sz_back = 16;
        public int gNst_Sg_implicit_hd_back = 0;
        public int gNst_Sg_implicit_hd_cr_back = 0;
        public int gNst_Sg_implicit_hd_crc_back = 0;
        public int gNst_Sg_implicit_hd_sz_back = 0;

        // Signal analyzer
        public double gNst_Sa_tx_pow = -10;
        public double gNst_Sa_freq = 900;
        public double gNst_Sa_ploss = 0;
        public int gNst_Sa_rx_g = 1;
        public int gNst_Sa_gain_warn_to = 60;
        public int gNst_Sa_sig_mode = 0;
        public int gNst_Sa_network = 0;
        public int gNst_Sa_sf = 0;
        public int gNst_Sa_bw = 0;
        public int gNst_Sa_cr = 0;
        public int gNst_Sa_crc = 0;
        public int gNst_Sa_tx_pol = 0;
        public int gNst_Sa_rx_pol = 0;
        public double gNst_Sa_tout = 1;
        public int gNst_Sa_fsk_fm_dev = 50;
        public double gNst_Sa_fsk_dr = 50;
        public int gNst_Sa_fsk_swd_sz = 3;
        public int gNst_Sa_pre_sz = 8;
        public double gNst_Sa_tx_intv = 0.05;
        public int gNst_Sa_pkt_num = 50;
        public int gNst_Sa_pl_sz = 16;
        public int gNst_Sa_pre_size = 8;
        public int gNst_Sa_Rx_AGC = 0;
        public int gNst_Sa_fcnt_avg_n = 1;
        public int gNst_Sa_implicit_hd = 0;
        public int gNst_Sa_implicit_hd_cr = 0;
        public int gNst_Sa_implicit_hd_crc = 0;
        public int gNst_Sa_implicit_hd_sz = 0;

        public double gNst_Sa_tx_pow_back = -10;
        public double gNst_Sa_freq_back = 900;
        public double gNst_Sa_ploss_back = 0;
        public int gNst_Sa_rx_g_back = 1;
        public int gNst_Sa_gain_warn_to_back = 60;
        public int gNst_Sa_sig_mode_back = 0;
        public int gNst_Sa_network_back = 0;
        public int gNst_Sa_sf_back = 0;
        public int gNst_Sa_bw_back = 0;
        public int gNst_Sa_cr_back = 0;
        public int gNst_Sa_crc_back = 0;
        public int gNst_Sa_tx_pol_back = 0;
        public int gNst_Sa_rx_pol_back = 0;
        public double gNst_Sa_tout_back = 1;
        public int gNst_Sa_fsk_fm_dev_back = 50;
        public int gNst_Sa_fsk_dr_back = 50;
        public int gNst_Sa_fsk_sword_sz_back = 3;
        public int gNst_Sa_pre_sz_back = 8;
        public double gNst_Sa_tx_intv_back = 0.05;
        public int gNst_Sa_pkt_num_back = 50;
        public int gNst_Sa_pl_sz_back = 16;
        public int gNst_Sa_fcnt_avg_n_back = 1;
        public int gNst_Sa_implicit_hd_back = 0;
        public int gNst_Sa_implicit_hd_cr_back = 0;
        public int gNst_Sa_implicit_hd_sz_back = 0;

        // FUOTA certification
        /// <summary>
        /// App keys and keys for the FOTc and FOTr modes, null until assigned. As hex text an
        /// AES-128 key is 32 digits.
        /// </summary>
        public string gFOTc_GenAppKEY;
        public string gFotc_GenKey;
        public string gFotc_MultiKey;
        public int gFotc_FrgAlg = 0;
        public int gFotc_McGrp = 0;
        public int gFotc_McDr = 0;
        public int gFotc_Redun = 0;
        public int gFotc_PktLost = 0;
        public int gFotc_FrgSs = 0;
        public int gFotc_FrgIdx = 0;
        public uint gFotc_FrgPad = 0;
        public double gFotc_FwVer = 0;
        public int gFotc_FrgSz = 48;
        public int gFotc_FrgNb = 16;
        /// <summary>
        /// The descriptor and multicast address are hex text; 280DE80 is 42000000, the earlier
        /// version's number.
        /// </summary>
        public string gFotc_FrgDes = "280DE80";
        public string gFotc_McAdr = "280DE80";
        public double gFotc_McFrq = 868.1;
        public double gFotc_McIntv = 0.5;
        public int gFotc_McPeriod = 0;
        public int gFotc_FragVer = 0;

        /// <summary>
        /// Defaults that the FUOTA reset restores into both the gFotc_ and the gFotr_ fields.
        /// </summary>
        public string gFotc_key_bk = "";
        public int gFotcMultiTyp_bk = 0;
        public int gFotc_FrgAlg_bk = 0;
        public int gFotc_McGrp_bk = 0;
        public int gFotc_McDr_bk = 0;
        public int gFotc_Redun_bk = 0;
        public int gFotc_PktLost_bk = 0;
        public int gFotc_FrgSs_bk = 0;
        public int gFotc_FrgIdx_bk = 0;
        public uint gFotc_FrgPad_bk = 0;
        public int gFotc_FwVer_bk = 0;
        public int gFotc_FrgSz_bk = 48;
        public int gFotc_FrgNb_bk = 16;
        public string gFotc_FrgDes_bk = "280DE80";
        public string gFotc_McAdr_bk = "280DE80";
        public double gFotc_McIntv_bk = 0.5;

        // FUOTA with the tester
        public string gFOTr_GenAppKEY;
        public string gFotr_GenKey;
        public string gFotr_MultiKey;
        public int gFotr_MultiType = 0;
        public int gFotr_FrgAlg = 0;
        public int gFotr_McGrp = 0;
        public int gFotr_McDr = 0;
        public int gFotr_Redun = 0;
        public int gFotr_PktLost = 0;
        public int gFotr_FrgSs = 0;
        public int gFotr_FrgIdx = 0;
        public uint gFotr_FrgPad = 0;
        public double gFotr_FwVer = 0;
        public int gFotr_FrgSz = 48;
        public int gFotr_FrgNb = 16;
        public string gFotr_FrgDes = "280DE80";
        public string gFotr_McAdr = "280DE80";
        public double gFotr_McFrq = 868.1;
        public double gFotr_McIntv = 0.5;
        public int gFotr_McPeriod = 0;
        public int gFotr_FragVer = 0;

        /// <summary>
        /// The default multicast frequency of each region, indexed as CB_LORA_REGION (the order
        /// of perf's REGION_ numbers: EU_868, EU_433, US, AU, CN, KR, AS, IN, RU), with the values
        /// the region setup puts in NUM_FUOTA_MC_FREQ.
        /// </summary>
        public double[] FUOTA_MC_FREQ_DEFAULT = { 869.525, 434.665, 923.3, 923.3, 505.3, 923.2, 921.9, 866.55, 869.1 };

        // FUOTA firmware file: the encoded buffer, its sizes and the padding of the last fragment.
        public byte[] fuota_buf;
        public int fuota_fsize;
        public uint gfuota_flength;
        public uint gFuotaNbFrag;
        public uint gFuotaPadSize;
        public int gOpening_fuota_file_flag = 0;

        // MFG states read from the tester
        public int MFG_STOP = 0;
        public int MFG_IDLE = 1;
        public int MFG_BUSY = 2;
        public int MFG_WAIT_R = 3;
        public int MFG_PASS = 4;
        public int MFG_FAIL = 5;
        public int MFG_TO = 6;
        public int MFG_DUMMY = 7;

        // Columns of the MFG grid: sequence, time, device, power, PER, verdict
        public int MFG_POW_POS = 3;
        public int MFG_PER_POS = 4;
        public int MFG_VRD_POS = 5;

        // Fields of a non-signalling log line
        public int NST_CLR_POS = 0;
        public int NST_SEQ_POS = 1;
        public int NST_SF_POS = 2;
        public int NST_BW_POS = 3;
        public int NST_POW_POS = 4;
        public int NST_TIM_POS = 5;
        public int NST_DWL_POS = 6;
        public int NST_DAT_POS = 7;
    }
}
