/*
 * Holds the program's shared global state as static fields and declares the native functions that
 * the rest of the program calls. Every field carries FixedAddressValueType, so each value stays at
 * one address for the life of the application domain, and native code or raw pointers can refer to
 * it directly. The fields have no initializers, accessors or locks. They start at their type's
 * default (zero, false or null), and any order or consistency between related fields, such as a
 * setting and a same-named copy, is kept by the code that uses them. The second half binds C
 * runtime, kernel, GDI, user-interface and Winsock entry points, so callers own every buffer and
 * handle they pass and must release what the native side hands back.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The class is internal and not static, yet it declares only static members, so creating an
/// instance gains nothing and every access goes through Module1 by name. The fields are not grouped
/// by purpose. Related values, such as a setting and its copy or a minimum and a maximum, sit far
/// apart and have to be found by name.
/// </summary>
internal class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static value at one address for the application domain's
	/// lifetime. A pointer taken to it with &amp; in unsafe code therefore stays valid and can be
	/// handed to native code without pinning. The same attribute on every field below gives each of
	/// them this property. None of them is ThreadStatic, so a single copy is shared by all threads.
	/// </summary>
	[FixedAddressValueType]
	internal static int aca;

	[FixedAddressValueType]
	internal static double acd;

	/// <summary>
	/// Until it is assigned, an enum field holds the underlying value 0, whether or not that value
	/// is a named member of the enum. A switch over it should therefore have a default branch for
	/// that case. The same holds for every AccessType field in this class.
	/// </summary>
	[FixedAddressValueType]
	internal static vc_attributes.AccessType ace;

	[FixedAddressValueType]
	internal static b.Progress.State acg;

	[FixedAddressValueType]
	internal static double aci;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType acj;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType acl;

	[FixedAddressValueType]
	internal static bool acn;

	/// <summary>
	/// YesNoMaybe fields, like the AccessType ones, read as the enum value 0 until set. Many
	/// three-letter fields of these two enum types are spread through the class and are used by
	/// their names as they stand.
	/// </summary>
	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe acp;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe act;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType acv;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe acw;

	[FixedAddressValueType]
	internal static b.Progress.State acx;

	[FixedAddressValueType]
	internal static int acz;

	[FixedAddressValueType]
	internal static b.Progress.State adc;

	[FixedAddressValueType]
	internal static b.Progress.State adh;

	/// <summary>
	/// This field sits beside the two exit-list pointers. Being uint, it cannot go negative: an
	/// unchecked decrement from 0 wraps to 4294967295 instead of failing, so a size check written
	/// as size &gt; 0 after such a decrement passes wrongly.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// This is a pointer to a run of parameterless unmanaged function pointers. Together with
	/// __onexitend_app_domain further down, it brackets that run. In unsafe code, subtracting begin
	/// from end gives a count of entries, not bytes: with 4-byte pointers, addresses 0x1000 and
	/// 0x100C give 3. Both pointers start null, so their difference is 0 until they are set.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType adl;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType adm;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType ado;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe adq;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe adt;

	/// <summary>
	/// The difference from __onexitbegin_app_domain only means something when both point into, or
	/// one past the end of, the same block. Because the field's address is fixed, native code can
	/// keep a pointer to this pointer and update it in place.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType adu;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe adv;

	[FixedAddressValueType]
	internal unsafe static void* adx;

	[FixedAddressValueType]
	internal static int ady;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aeb;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aec;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aee;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe aeg;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe aej;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aek;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe ael;

	[FixedAddressValueType]
	internal static l aeq;

	/// <summary>
	/// These runtime type-information structures are held by value in fixed-address slots, so any
	/// pointer that other data or native code keeps to them stays valid while the application
	/// domain runs.
	/// </summary>
	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator aes;

	[FixedAddressValueType]
	internal static a.m aeu;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aev;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor aew;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aex;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aez;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe afb;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe afe;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType afg;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe afh;

	[FixedAddressValueType]
	internal static o afj;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 afo;

	/// <summary>
	/// The node is held by value rather than through a pointer, so the node itself lives in this
	/// static slot. Its fixed address is what other nodes or native code can link to.
	/// </summary>
	[FixedAddressValueType]
	internal static __type_info_node __type_info_root_node;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType afq;

	[FixedAddressValueType]
	internal static int _forceCRTManifestRTM;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType afr;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aft;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe afv;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe afy;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType afz;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe aga;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType agf;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType agg;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType agi;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe agk;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe agn;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType ago;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe agp;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType agt;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType agu;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType agw;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe agy;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe ahb;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType ahc;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe ahd;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType ahi;

	/// <summary>
	/// An overlapped I/O structure must stay at the same address from the moment an asynchronous
	/// operation starts until it completes. A fixed-address static meets that rule without pinning,
	/// and WSAGetOverlappedResult below takes exactly such a pointer. One structure serves one
	/// outstanding operation at a time.
	/// </summary>
	[FixedAddressValueType]
	internal static _OVERLAPPED ahj;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType ahk;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType ahm;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe aho;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe ahr;

	/// <summary>
	/// This is an unsigned 32-bit value. When C# compares a uint with an int, it widens both to
	/// long, so comparing this field with -1 reports it as greater rather than wrapping. An
	/// unchecked subtraction between two uints still wraps modulo 2^32.
	/// </summary>
	[FixedAddressValueType]
	internal static uint ahs;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aht;

	[FixedAddressValueType]
	internal static uint ahu;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe ahv;

	/// <summary>
	/// This is a second, independent overlapped structure, so two operations can be outstanding at
	/// once. Starting a new operation on either structure before the previous one on it completes
	/// would overwrite state the system is still filling in.
	/// </summary>
	[FixedAddressValueType]
	internal static _OVERLAPPED ahx;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aia;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aib;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aid;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe aif;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe aii;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType aij;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe aik;

	/// <summary>
	/// Index fields like this start at 0, which is also the first valid position, so code cannot
	/// tell "never set" from "first entry" by value alone. The int type does not block negative
	/// values, and nothing here range-checks them against the list they index.
	/// </summary>
	[FixedAddressValueType]
	internal static int gEuCerti_Sub_idx;

	[FixedAddressValueType]
	internal static a.ii CERTI_KR_TEST_ITEM_NAME;

	/// <summary>
	/// Start and end bounds, with gForEndIdx and gFOR_RUN_NUM further down, are kept as separate
	/// ints. Nothing here keeps start &lt;= end: a loop written as for (i = start; i &lt;= end;
	/// i++) runs zero times when start is 5 and end is 3.
	/// </summary>
	[FixedAddressValueType]
	internal static int gForStartIdx;

	[FixedAddressValueType]
	internal static int gPerfRx1CheckChanging;

	[FixedAddressValueType]
	internal static double gFotc_McIntv;

	[FixedAddressValueType]
	internal static a.ij LORA_PERF_RX2_MEASURED_SENS_BACKUP;

	[FixedAddressValueType]
	internal static a.ik PERF_TEST_RU_GWT_UL_RX2_DR_STR;

	/// <summary>
	/// Fields ending in _back or _BACKUP share their name with a working field, here gMfg_pl_sz.
	/// This class never copies between the two, so save-and-restore is a two-step protocol the
	/// caller must complete. A restore done before any save writes back 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int gMfg_pl_sz_back;

	[FixedAddressValueType]
	internal static int gGwtNrtGenDocGraphIdx;

	[FixedAddressValueType]
	internal static a.il CERT_AS_ITEM_CATEGORY;

	/// <summary>
	/// decimal stores base-10 digits exactly, so a value like 0.1 typed into a form round-trips
	/// without binary rounding, unlike the double fields. Converting to double for arithmetic
	/// brings the rounding back. Like every decimal here, it starts at 0m.
	/// </summary>
	[FixedAddressValueType]
	internal static decimal gMfgFskSwordSize;

	/// <summary>
	/// A signed 32-bit total tops out at 2147483647. That is about 24.8 days if the unit is
	/// milliseconds, or about 68 years if it is seconds, so the unit the callers store decides
	/// whether sums of many item times can overflow.
	/// </summary>
	[FixedAddressValueType]
	internal static int gTotalEstTime;

	[FixedAddressValueType]
	internal static int gIL_CH_MASK_ABP;

	[FixedAddressValueType]
	internal static a.im CW_INF_DUR;

	[FixedAddressValueType]
	internal static double AS_CERTI_RX12_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static int gGwCwTestedPkt;

	[FixedAddressValueType]
	internal static a.io IN_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static int EU_CERTI_RX12_PACKET_NUM_BACKUP;

	[FixedAddressValueType]
	internal static int gNst_Sg_pl_sz_back;

	[FixedAddressValueType]
	internal static double gNst_Sg_tout;

	[FixedAddressValueType]
	internal static _equip_id_t gEquipId;

	[FixedAddressValueType]
	internal static int gAS_CH_MASK_ABP;

	[FixedAddressValueType]
	internal static int gSaving_ch_mask_val;

	/// <summary>
	/// This raw byte pointer starts null. The field stores only an address, so the bytes it points
	/// at must outlive every reader, and dereferencing it before assignment faults. When it names a
	/// NUL-terminated string, strlen below counts up to the terminator but not including it.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_class_a;

	[FixedAddressValueType]
	internal static a.ip AS_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static int y_dir;

	[FixedAddressValueType]
	internal static int gGwNrt_FTol_Tested_flag;

	/// <summary>
	/// This is one of several separate path-loss doubles, along with gGwSensPathloss,
	/// gGwFofsPathloss, gGwRssiPathloss, gGwTxtablePathloss and gGwCwInfPathloss. Each is
	/// independent, so changing one leaves the others as they were.
	/// </summary>
	[FixedAddressValueType]
	internal static double gGwCwPathloss;

	[FixedAddressValueType]
	internal static a.iq PERF_ITEM_TEST_RXC_TIME_ED;

	[FixedAddressValueType]
	internal static a.ir LORA_PERF_GW_TESTED_TARGET_PER;

	[FixedAddressValueType]
	internal static int LORA_PERF_RX2_LAST_NUM_POW;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_ptype_1111_1111;

	[FixedAddressValueType]
	internal static a.it CERTI_SK_TEST_PURPOSE;

	[FixedAddressValueType]
	internal static a.iu PERF_TEST_IN_GWT_UL_RX2_DR_STR_V103;

	[FixedAddressValueType]
	internal static int gNst_Sg_fsk_fm_dev_back;

	[FixedAddressValueType]
	internal static int gPerfMask_Changing_flag;

	[FixedAddressValueType]
	internal static int gFuotaCerti_NodeIndex;

	[FixedAddressValueType]
	internal static a.iv LORA_PERF_RX2_TESTED_NUM_POW;

	[FixedAddressValueType]
	internal static a.iw PERF_TEST_IN_EDT_DL_DR_STR_V103;

	[FixedAddressValueType]
	internal static a.ix CERTI_AS_TEST_ITEM_SHORT_STR;

	[FixedAddressValueType]
	internal static double AS_CERTI_RX12_TARGET_POW_BACKUP;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_LAST_TARGET_PER;

	/// <summary>
	/// A gBconFreq_ double exists for each suffix (_IN, _AS, _EU4, _KZ, _EU8, _RU, _KR, _US, _CN,
	/// _AU). A double holds integers up to 2^53 exactly, so a whole value like 865062500 is stored
	/// without error, while a value with many decimal places may be rounded.
	/// </summary>
	[FixedAddressValueType]
	internal static double gBconFreq_IN;

	[FixedAddressValueType]
	internal static a.iy CERT_SK_ITEM_UL_TYPE;

	[FixedAddressValueType]
	internal static a.iz PERF_TEST_AU_GWT_UL_RX2_DR_STR;

	[FixedAddressValueType]
	internal static int gProtRfRxGainAuto;

	[FixedAddressValueType]
	internal static int gDrmInfoSelected;

	[FixedAddressValueType]
	internal static a.ja LORA_PERF_TESTING_POW_TARGET_CW;

	[FixedAddressValueType]
	internal static double gBconFreq_AS;

	[FixedAddressValueType]
	internal static a.jb US_ITEM_ESTI_TIME;

	/// <summary>
	/// The numbered offsets gAsChMode_Ofs_1 to _4 are four scalar doubles, not an array. Code that
	/// walks them by number must name each field. The class gives no guarantee that they sit next
	/// to each other in memory, so pointer stepping from one to the next is not valid.
	/// </summary>
	[FixedAddressValueType]
	internal static double gAsChMode_Ofs_3;

	[FixedAddressValueType]
	internal static a.jc LORA_PERF_PING_TESTED_POW_STEP;

	/// <summary>
	/// This is one of the numbered 16-bit mask words: gChMask_US_0 to _4, gChMask_AU_0 to _4, and
	/// gChMask_CN_0 to _5. Each bit stands for one position, so 0x00FF sets positions 0 to 7 and
	/// 0xFFFF sets all 16. A ushort has no 17th bit: casting 0x1FFFF down keeps 0xFFFF.
	/// </summary>
	[FixedAddressValueType]
	internal static ushort gChMask_US_1;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_lic_eu;

	[FixedAddressValueType]
	internal static int US_CERTI_07_01_RX1_DR_OFS_BACKUP;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_publ;

	[FixedAddressValueType]
	internal static double gNst_Sg_freq;

	[FixedAddressValueType]
	internal static int gKrCerti_NodeIndex;

	[FixedAddressValueType]
	internal static int gNst_Sg_fsk_dr_back;

	[FixedAddressValueType]
	internal static int gKZ_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static int gDutCmdLoaded;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_link_cw_pow;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_interval;

	[FixedAddressValueType]
	internal static a.jd PERF_ITEM_TESTED_RX1_TIME_ED;

	[FixedAddressValueType]
	internal static double gMfg_freq_back;

	[FixedAddressValueType]
	internal static int gMfgEst_time;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_pl_type;

	[FixedAddressValueType]
	internal static double gGwSensPathloss;

	[FixedAddressValueType]
	internal static int gNst_Sa_pkt_num_back;

	[FixedAddressValueType]
	internal static int gFOR_ITER;

	[FixedAddressValueType]
	internal static int gPrvDutIdx;

	[FixedAddressValueType]
	internal static int gLinkRegionIdx;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_tester_mode_nst_mfg;

	[FixedAddressValueType]
	internal static int gEU8_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static a.je KR_CERTI_SUB_ITEMS_NUM;

	[FixedAddressValueType]
	internal static int gNst_Sg_Fsk_Header_back;

	/// <summary>
	/// Each decimal field takes 16 bytes. Converting one to int with a cast truncates toward zero,
	/// so 13.7m becomes 13 and -2.5m becomes -2. A value beyond the int range throws
	/// OverflowException rather than wrapping.
	/// </summary>
	[FixedAddressValueType]
	internal static decimal gMfgTxPow;

	[FixedAddressValueType]
	internal static a.jf gGwtNrtFreqDlDefault_AS;

	[FixedAddressValueType]
	internal static int gIcaChGrpSame;

	[FixedAddressValueType]
	internal static int gPrvDevTypeIdx;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_tout;

	[FixedAddressValueType]
	internal static int gFotr_FrgAlg;

	[FixedAddressValueType]
	internal static a.jg PERF_TEST_ITEM_TITLE_POW_BACK;

	[FixedAddressValueType]
	internal static double gMfg_per_cri;

	[FixedAddressValueType]
	internal static double gPingFreq_RU;

	[FixedAddressValueType]
	internal static a.jh US_CERTI_SUB_ITEMS_NUM;

	[FixedAddressValueType]
	internal static a.ji PERF_TEST_AS_GWT_UL_DR_STR_V103;

	[FixedAddressValueType]
	internal static a.jj FUOTA_MC_FREQ_DEFAULT;

	[FixedAddressValueType]
	internal static int gLoraLinkTOVal;

	[FixedAddressValueType]
	internal static int gPERF_POW_ED_TARGET_MASK_VAL;

	[FixedAddressValueType]
	internal static int gCnChGrpIca;

	/// <summary>
	/// The numbered bool check flags of this naming pattern (_01_01, _01_02, _02_01 and so on up to
	/// _05_01) are separate fields. Code that counts or clears them must touch each one by name,
	/// and they all start false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_02_01_CK;

	[FixedAddressValueType]
	internal static a.jk CERTI_SK_TEST_ITEM;

	[FixedAddressValueType]
	internal static int gAsChMd;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_pow_dcri;

	/// <summary>
	/// Flags in this class are mostly ints rather than bools. A test written as != 0 treats any
	/// nonzero value as set, while a test written as == 1 misses values such as 2 or -1. The
	/// setting code and the testing code need to agree on one form.
	/// </summary>
	[FixedAddressValueType]
	internal static int gSkipScripRunFlag;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_ptype_0000_0000;

	[FixedAddressValueType]
	internal static double gNst_Sa_tout;

	[FixedAddressValueType]
	internal static int gInCertiSelCnt;

	[FixedAddressValueType]
	internal static int gSkTestDoneTime;

	[FixedAddressValueType]
	internal static a.jl LORA_PERF_RX2_TESTING_FREQ;

	[FixedAddressValueType]
	internal static a.jm CN_CH_V103_GROUP_MODE_ICA;

	[FixedAddressValueType]
	internal static int gSetMacCmd_Preparing;

	/// <summary>
	/// A float keeps 24 bits of mantissa, about 7 significant digits. 865.1 is stored as
	/// 865.0999755859375, so comparing it with the double 865.1 using == is false. Every
	/// gCH_VERI_FREQ_ field has this precision, unlike the double frequency fields elsewhere in the
	/// class.
	/// </summary>
	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_IN;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_pl_type;

	[FixedAddressValueType]
	internal static a.jn PERF_TEST_RESULT_OLD;

	[FixedAddressValueType]
	internal static int gResizeGwPN;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_tester_mode_nst_tx;

	[FixedAddressValueType]
	internal static int RWC_FUOTA_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static a.jp CERTI_IN_TEST_RESULT;

	[FixedAddressValueType]
	internal static a.jq PERF_TEST_CN_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal static int gFuotaDoneTime;

	[FixedAddressValueType]
	internal static a.jr gCkDontDrawPerRx1Rest;

	[FixedAddressValueType]
	internal static a.js IN_ITEM_ESTI_TIME;

	[FixedAddressValueType]
	internal static int gKrCerti_NodeLevel;

	[FixedAddressValueType]
	internal static a.jt gPER_TESTED_TARGET_DL_FREQ_LIST;

	[FixedAddressValueType]
	internal static double gMfg_tout;

	[FixedAddressValueType]
	internal static a.ju rwc5020_cmds;

	[FixedAddressValueType]
	internal static int gMfg_Rx_AGC_back;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_CN;

	[FixedAddressValueType]
	internal static a.jv LORA_PERF_PING_TESTED_NUM_PACKET;

	[FixedAddressValueType]
	internal static a.jw IN_CERT_ITEM_SUB_IDX;

	[FixedAddressValueType]
	internal static a.jx gIpAddr;

	[FixedAddressValueType]
	internal static int gDrmInfoPopNum;

	[FixedAddressValueType]
	internal static int gShow_current_work_cnt;

	[FixedAddressValueType]
	internal static _rwc_con_stat_t gConnectStat;

	[FixedAddressValueType]
	internal static int gFotc_FrgSz;

	[FixedAddressValueType]
	internal static int gSpyResizing_Flag;

	[FixedAddressValueType]
	internal static int gGwPERTestedPkt;

	[FixedAddressValueType]
	internal static double EU_CERTI_RX12_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static int gAsCerti_NodeIndex;

	[FixedAddressValueType]
	internal static a.jy PERF_TEST_KZ_GWT_UL_RX2_DR_STR;

	[FixedAddressValueType]
	internal static a.jz PERF_TEST_AS_GWT_UL_RX2_DR_STR_V104;

	[FixedAddressValueType]
	internal static a.ka gCommon_gwt_ul_abp_ch_list;

	[FixedAddressValueType]
	internal static int gRU_CH_MASK_ABP;

	[FixedAddressValueType]
	internal static int gCurLbtTestSel;

	[FixedAddressValueType]
	internal static a.kb SK_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static a.kc PERF_TEST_ITEM_RX1;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_lic_nst;

	[FixedAddressValueType]
	internal static int RWC_FUOTA_TEST_ITEM;

	[FixedAddressValueType]
	internal static a.kd PERF_TEST_ITEM_TITLE_BACK_SIMPLE;

	[FixedAddressValueType]
	internal static int gFuotaCerti_Title_idx;

	[FixedAddressValueType]
	internal static a.ke CW_INF_COND_TESTED;

	[FixedAddressValueType]
	internal static int gInCerti_Title_idx;

	[FixedAddressValueType]
	internal static int gNst_Sa_pre_sz;

	[FixedAddressValueType]
	internal static int gProtOtaaAbp;

	[FixedAddressValueType]
	internal static a.kf EOL_CHAR;

	[FixedAddressValueType]
	internal static int gNst_Sa_fsk_sword_sz_back;

	[FixedAddressValueType]
	internal static int LORA_PERF_RX2_LAST_NUM_PACKET;

	[FixedAddressValueType]
	internal static int gFotc_McDr;

	[FixedAddressValueType]
	internal static a.kg LORA_PERF_POW_CH_CRI_MIN_BACKUP;

	[FixedAddressValueType]
	internal static double gNst_Sg_tx_intv;

	[FixedAddressValueType]
	internal static a.kh in_gwt_dl_abp_ch_list;

	[FixedAddressValueType]
	internal static a.ki gGwtNrtFreqUlDefault_CN;

	[FixedAddressValueType]
	internal static a.kj as_gwt_ul_abp_ch_list;

	[FixedAddressValueType]
	internal static int gWaitingResize;

	[FixedAddressValueType]
	internal static int gNst_Sg_sf_back;

	[FixedAddressValueType]
	internal static int gFuncDutTypeIdx;

	[FixedAddressValueType]
	internal static int gUpdata_adj_graph;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_prot_mac_foramt;

	[FixedAddressValueType]
	internal static a.kl FUOTA_CERT_ITEM_SUB_IDX;

	[FixedAddressValueType]
	internal static double AS_CERTI_RX12_TARGET_PER;

	[FixedAddressValueType]
	internal static int gKZ_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static int gCreating_Dut_flag;

	[FixedAddressValueType]
	internal static double gFotr_FrgDes;

	[FixedAddressValueType]
	internal static a.km LORA_PERF_POW_CH_CRI_MAX_BACKUP;

	[FixedAddressValueType]
	internal static int gNst_Sa_sig_mode;

	[FixedAddressValueType]
	internal static int gMfg_pre_sz;

	[FixedAddressValueType]
	internal static double gGwFofsPathloss;

	[FixedAddressValueType]
	internal static int gAS_CH_MASK_OTAA;

	[FixedAddressValueType]
	internal static int gResizingPerfGwAuto_flag;

	[FixedAddressValueType]
	internal static int gMfgPendFlag;

	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_02_02_CK;

	[FixedAddressValueType]
	internal static a.ko LORA_PERF_MEASURED_POW_CH_AV;

	[FixedAddressValueType]
	internal static double gBconFreq_EU4;

	[FixedAddressValueType]
	internal static int gForbid_region_idx;

	[FixedAddressValueType]
	internal static int gFuotaNbFrag;

	[FixedAddressValueType]
	internal static int gEuCerti_NodeLevel;

	[FixedAddressValueType]
	internal static int gLinkStopSent_flag;

	[FixedAddressValueType]
	internal static a.kp LORA_PERF_RXC_TESTING_TARGET_PER;

	[FixedAddressValueType]
	internal static a.kq LORA_PERF_TESTED_POW_CH_CRI_MIN;

	[FixedAddressValueType]
	internal static int gProtGwUlPlType;

	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_RU;

	/// <summary>
	/// A version held as a double compares by binary value. 1.10 and 1.1 are the same number, so a
	/// two-part version such as 1.10 cannot be told apart from 1.1 here, and 1.9 compares greater
	/// than 1.10.
	/// </summary>
	[FixedAddressValueType]
	internal static double DUT_INI_Ver;

	[FixedAddressValueType]
	internal static int gNst_Sa_fcnt_avg_n;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_tester_mode;

	[FixedAddressValueType]
	internal static int gAllCertiTestingCnt;

	[FixedAddressValueType]
	internal static a.kr PERF_TEST_IN_GWT_UL_DR_STR_V104;

	[FixedAddressValueType]
	internal static a.ks kz_gwt_dl_abp_ch_list;

	[FixedAddressValueType]
	internal static int gJumpedFromKrCerti;

	[FixedAddressValueType]
	internal static a.kt LORA_EDT_MACS;

	[FixedAddressValueType]
	internal static int gStopListenProc;

	[FixedAddressValueType]
	internal static int gMacScriptCnt;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_prot_mac_format;

	[FixedAddressValueType]
	internal static double LORA_PERF_RX1_LAST_TARGET_PER;

	[FixedAddressValueType]
	internal static a.ku LORA_PERF_RX1_TESTED_NUM_PACKET;

	[FixedAddressValueType]
	internal static a.kv PERF_TEST_IN_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal static a.kw gGwtNrtFreqDlDefault_US;

	/// <summary>
	/// The current state sits with gPrvMfgState further down. Nothing here copies one into the
	/// other, so the code must store the previous value before overwriting the current one; doing
	/// it in the reverse order loses the old state.
	/// </summary>
	[FixedAddressValueType]
	internal static int gCurrMfgState;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_network;

	[FixedAddressValueType]
	internal static int gEU4_CH_MASK_ABP;

	[FixedAddressValueType]
	internal static int gThisSizeWidth;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_payload_size;

	[FixedAddressValueType]
	internal static int US_CERTI_02_04_RCV_DELAY_BACKUP;

	[FixedAddressValueType]
	internal static int US_CERTI_08_01_RCV_DELAY;

	[FixedAddressValueType]
	internal static a.kx SK_CERTI_18_TARGET_POW_BACKUP;

	[FixedAddressValueType]
	internal static a.ky PERF_TEST_US_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal static a.kz HDD_SERIAL_PELTAVO_TEST5;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_network;

	[FixedAddressValueType]
	internal static int gSockLister_run_flag;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_adr_ack_req;

	[FixedAddressValueType]
	internal static int KR_CERTI_RX12_PACKET_NUM_BACKUP;

	[FixedAddressValueType]
	internal static a.la LORA_PERF_GW_TESTING_SENS_CRITERIA;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_RU;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_ack;

	[FixedAddressValueType]
	internal static a.lb CERT_KR_ITEM_CATEGORY;

	[FixedAddressValueType]
	internal static int gLORA_PERF_GW_REGION;

	[FixedAddressValueType]
	internal static a.lc LORA_PERF_GW_TESTED_POW_START;

	[FixedAddressValueType]
	internal static a.le LORA_PERF_PING_MEASURED_PER_BACKUP;

	[FixedAddressValueType]
	internal static int gMfg_pre_sz_back;

	[FixedAddressValueType]
	internal static int gFuotaTestDoneTime;

	[FixedAddressValueType]
	internal static int gCnChGrp26A;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_tester_mode_nst_rx;

	[FixedAddressValueType]
	internal static double gGwCwInfPathloss;

	[FixedAddressValueType]
	internal static a.lf gCommon_gwt_dl_abp_ch_list;

	[FixedAddressValueType]
	internal static int gClaaGrpModeB;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_pl_size;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_ru_864;

	[FixedAddressValueType]
	internal static a.lg LORA_PERF_GW_TESTED_SENS_CRITERIA;

	[FixedAddressValueType]
	internal static a.lh gCkPerGraph;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_cr;

	[FixedAddressValueType]
	internal static a.li LORA_PERF_GW_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.lj PERF_TEST_ITEM_TITLE_BACK_SIMPLE_US;

	[FixedAddressValueType]
	internal static int gFotr_FrgNb;

	[FixedAddressValueType]
	internal static double KR_CERTI_RX12_TARGET_PER;

	[FixedAddressValueType]
	internal static int gPerfPerElapsedTime;

	[FixedAddressValueType]
	internal static int gMfg_rx_pol_back;

	[FixedAddressValueType]
	internal static a.lk gGwtNrtFreqDlDefault_RU;

	[FixedAddressValueType]
	internal static int gAllCertCheckChanging;

	[FixedAddressValueType]
	internal static a.ll LORA_PERF_RX2_TESTING_TARGET_PER;

	[FixedAddressValueType]
	internal static double gMfg_per_cri_back;

	[FixedAddressValueType]
	internal static int gMfg_sig_mode;

	[FixedAddressValueType]
	internal static double gAsChMode_Ofs_2;

	[FixedAddressValueType]
	internal static int gNst_Sg_network;

	[FixedAddressValueType]
	internal static int gCurrItemEstTime;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_atcmd_status;

	[FixedAddressValueType]
	internal static int gNst_Sa_fsk_fm_dev;

	[FixedAddressValueType]
	internal static int gNst_Sa_tx_pol;

	/// <summary>
	/// Min and max mask ints exist for each suffix (gIL_MIN_CH_MASK with gIL_MAX_CH_MASK, and
	/// likewise for the others). Nothing enforces min &lt;= max, so a range check written as v
	/// &gt;= min &amp;&amp; v &lt;= max accepts nothing when the two are swapped. Both start at 0,
	/// which admits only 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int gIL_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static ushort gChMask_AU_2;

	[FixedAddressValueType]
	internal static a.lm CERT_FUOTA_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static a.ln LORA_PERF_RX2_NUM_POW_BACKUP;

	[FixedAddressValueType]
	internal static double gMfg_tx_intv_back;

	[FixedAddressValueType]
	internal static int gNst_Sg_pkt_num;

	[FixedAddressValueType]
	internal static int gPerfPowStepResol;

	[FixedAddressValueType]
	internal static ushort gChMask_CN_5;

	[FixedAddressValueType]
	internal static double gBconFreq_KZ;

	[FixedAddressValueType]
	internal static int gAU_MAX_CH_MASK;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_priv;

	[FixedAddressValueType]
	internal static int gSkParamChanging_Flag;

	[FixedAddressValueType]
	internal static a.lo PERF_TEST_IN_GWT_UL_RX2_DR_STR_V104;

	[FixedAddressValueType]
	internal static double gMfg_ploss_back;

	[FixedAddressValueType]
	internal static double gMfg_ploss;

	[FixedAddressValueType]
	internal static a.lp kr_gwt_ul_abp_ch_list;

	[FixedAddressValueType]
	internal static a.lq DEFAULT_PING_FREQ_BK;

	[FixedAddressValueType]
	internal static a.lr SK_CERTI_POW_MAX;

	[FixedAddressValueType]
	internal static double gNst_Sa_tx_pow;

	[FixedAddressValueType]
	internal static a.ls CN_CH_V103_GROUP_LORA;

	[FixedAddressValueType]
	internal static int gGwRssiTestedPlSize;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_TESTED_POW_CRI_MAX;

	[FixedAddressValueType]
	internal static int gPrvDutListIdx;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_pre_size;

	[FixedAddressValueType]
	internal static double LORA_PERF_RX2_LAST_TARGET_PER;

	[FixedAddressValueType]
	internal static int gChanging_conf_params_flag;

	[FixedAddressValueType]
	internal static double gNst_Sa_ploss;

	[FixedAddressValueType]
	internal static int gFotr_FwVer;

	[FixedAddressValueType]
	internal static int gNst_Sg_bw_back;

	[FixedAddressValueType]
	internal static a.lt LORA_PERF_RX1_POW_START_BACKUP;

	[FixedAddressValueType]
	internal static int gMfg_Rx_AGC;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_exec_atcmd_sent;

	[FixedAddressValueType]
	internal static a.lu LORA_PERF_RXC_TESTED_POW_START;

	[FixedAddressValueType]
	internal static a.lv LORA_PERF_RXC_MEASURED_SENS_BACKUP;

	[FixedAddressValueType]
	internal static int gFotc_FrgAlg;

	[FixedAddressValueType]
	internal static a.lw LORA_PERF_POW_TARGET_CW_BACKUP;

	[FixedAddressValueType]
	internal static int gClassChanging_Flag;

	[FixedAddressValueType]
	internal static double gNst_Sa_tx_intv;

	[FixedAddressValueType]
	internal static int gConfig_win_x;

	[FixedAddressValueType]
	internal static int US_CERTI_07_01_RX2_DR;

	[FixedAddressValueType]
	internal static a.lx LORA_PERF_RX1_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.ly LORA_PERF_RX2_TESTED_POW_STEP;

	/// <summary>
	/// The start and end index pairs (IDX_STT_OF_POW with IDX_END_OF_POW, and the _RX1 and _RX2
	/// pairs) are written in capitals like constants but are mutable statics that start at 0. Until
	/// set, start and end are both 0. That describes one element if the end is inclusive and none
	/// if it is exclusive.
	/// </summary>
	[FixedAddressValueType]
	internal static int IDX_STT_OF_POW;

	[FixedAddressValueType]
	internal static a.lz gGwtNrtFreqUlDefault_EU8;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_mac_foramt;

	[FixedAddressValueType]
	internal static double SKT_CERTI_18_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static int gNst_Sa_bw;

	[FixedAddressValueType]
	internal static int gUsChGrpA;

	[FixedAddressValueType]
	internal static double AppVerFamily;

	[FixedAddressValueType]
	internal static a.ma LORA_PERF_RXC_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.mb CERTI_FUOTA_TEST_ITEM_SHORT_STR;

	[FixedAddressValueType]
	internal static a.mc GW_TXTBL_TESTING_VAL;

	[FixedAddressValueType]
	internal static a.md LORA_PERF_RXC_TESTING_NUM_PACKET;

	[FixedAddressValueType]
	internal static a.me PERF_TEST_EU_GWT_UL_RX2_DR_STR;

	[FixedAddressValueType]
	internal static int IDX_END_OF_POW;

	/// <summary>
	/// Three numbered bools (gCK_GW_SENS_FREQ0, FREQ1 and FREQ2) stand in place of an array. Code
	/// that selects one by a number needs an explicit switch or similar mapping, and all three
	/// start false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool gCK_GW_SENS_FREQ0;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_AS;

	[FixedAddressValueType]
	internal static int LORA_PERF_RX1_LAST_NUM_PACKET;

	[FixedAddressValueType]
	internal static a.mf LORA_PERF_RX2_MEASURED_PER_BACKUP;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_adr_ch_mask_opt;

	[FixedAddressValueType]
	internal static int gAsCerti_Title_idx;

	[FixedAddressValueType]
	internal static a.mg LORA_PERF_RX1_TESTED_NUM_POW;

	[FixedAddressValueType]
	internal static double US_CERTI_RX12_TARGET_PER;

	[FixedAddressValueType]
	internal static int gUpdataing_per_graph;

	[FixedAddressValueType]
	internal static int gNUM_KR_GW_CH_MASK;

	[FixedAddressValueType]
	internal static int gNum_Perf_TxPow_Test;

	[FixedAddressValueType]
	internal static int gClaaGrpModeC;

	[FixedAddressValueType]
	internal static double gAsChMode_Ofs_4;

	[FixedAddressValueType]
	internal static a.mh LORA_PERF_RX2_TESTING_POW_STEP;

	[FixedAddressValueType]
	internal static int gNst_Sa_fsk_swd_sz;

	[FixedAddressValueType]
	internal static a.mi CN_CH_V103_GROUP_CLAA_E;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_pow_ucri;

	[FixedAddressValueType]
	internal static int gEuTestDoneTime;

	[FixedAddressValueType]
	internal static a.mk LORA_PERF_RX2_MEASURING_PER_POW;

	[FixedAddressValueType]
	internal static double euk;

	[FixedAddressValueType]
	internal static a.ml PERF_TEST_ITEM_TITLE_RX1_US_BACK;

	[FixedAddressValueType]
	internal static int gGwSENSTestingPkt;

	[FixedAddressValueType]
	internal static int AS_CERTI_RX12_PACKET_NUM_BACKUP;

	[FixedAddressValueType]
	internal static decimal gMfgPowUCri;

	[FixedAddressValueType]
	internal static int gTotalTimeEn;

	[FixedAddressValueType]
	internal static int gNst_Sa_pre_sz_back;

	[FixedAddressValueType]
	internal static int gSkipGWtest_per_item;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_pow_ch_mask0;

	[FixedAddressValueType]
	internal static int gAsCertiTestingCnt;

	[FixedAddressValueType]
	internal static int gCreating_cert_summary_table;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_certi_rx1_dr0;

	[FixedAddressValueType]
	internal static a.mn AU_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal static a.mo LORA_REGION;

	[FixedAddressValueType]
	internal static int gTimer_stop_mon_flag;

	/// <summary>
	/// This counter is kept as a decimal. Adding 1 stays exact far past the int range (28 to 29
	/// digits), but decimal arithmetic is slower than int arithmetic and needs a cast before the
	/// value can serve as an index.
	/// </summary>
	[FixedAddressValueType]
	internal static decimal gProtUpdateCnt;

	[FixedAddressValueType]
	internal static a.mp CN_CH_V104_GROUP_LORA;

	[FixedAddressValueType]
	internal static double gGwCwInfTestingTargetPer;

	[FixedAddressValueType]
	internal static int EU_CERTI_RX12_PACKET_NUM;

	[FixedAddressValueType]
	internal static a.mq CERTI_SK_TEST_RESULT;

	[FixedAddressValueType]
	internal static decimal gProtRx1DrOfs;

	[FixedAddressValueType]
	internal static int gScanRunFlag;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_LAST_POW_STEP;

	[FixedAddressValueType]
	internal static a.mr LORA_PERF_PING_TESTED_POW_START;

	[FixedAddressValueType]
	internal static a.ms PERF_TEST_US_GWT_UL_RX2_DR_STR;

	[FixedAddressValueType]
	internal static a.mt RX_WINDOW_STR;

	[FixedAddressValueType]
	internal static int gIcaChGrpInter;

	[FixedAddressValueType]
	internal static a.mu CERTI_FUOTA_TEST_PURPOSE;

	[FixedAddressValueType]
	internal static double gMfg_pow_ucri;

	[FixedAddressValueType]
	internal static int gCntUpLbtTime;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_network;

	[FixedAddressValueType]
	internal static double gFotr_McAdr;

	[FixedAddressValueType]
	internal static a.mv PERF_TEST_ITEM_A;

	[FixedAddressValueType]
	internal static int gGwTxpowTestingPlSize;

	[FixedAddressValueType]
	internal static int gUsTestDoneTime;

	[FixedAddressValueType]
	internal static a.mw LORA_PERF_GW_POW_STEP_BACKUP;

	[FixedAddressValueType]
	internal static a.mx LORA_PERF_PING_TESTING_POW_STEP;

	/// <summary>
	/// The date and time parts gProtGwYear, gProtGwMonth, gProtGwDay, gProtGwHour, gProtGwMin and
	/// gProtGwSec are separate decimals with no joint check. A combination such as month 2, day 30
	/// can be stored, and building a DateTime from those parts then throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	[FixedAddressValueType]
	internal static decimal gProtGwDay;

	[FixedAddressValueType]
	internal static ushort gChMask_CN_1;

	/// <summary>
	/// A bare byte pointer carries no length. The size of the block it addresses has to travel
	/// separately, for example in an int count field, and every memcpy or memset into it must stay
	/// within that size. It starts null.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static sbyte* fuota_buf;

	[FixedAddressValueType]
	internal static a.my SK_CERTI_POW_MIN_BACKUP;

	[FixedAddressValueType]
	internal static double AS_CERTI_RX12_TARGET_POW;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_EU4;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_link_cw_timeout;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_mode;

	[FixedAddressValueType]
	internal static a.mz LORA_PERF_RXC_MEASURED_SENS;

	[FixedAddressValueType]
	internal static int IDX_STT_OF_RX1;

	[FixedAddressValueType]
	internal static a.na as_gwt_dl_abp_ch_list;

	[FixedAddressValueType]
	internal static int gEU8_CH_MASK_OTAA;

	[FixedAddressValueType]
	internal static int gConfig_win_y;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_kr_920;

	[FixedAddressValueType]
	internal static float gGwTxpowTestedPNums;

	[FixedAddressValueType]
	internal static a.nb SENS_FREQ_CHECKED;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_TESTING_POW_CRI_MAX;

	[FixedAddressValueType]
	internal static a.nc LORA_PERF_RX1_MEASURED_SENS_BACKUP;

	[FixedAddressValueType]
	internal static a.nd CN_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal static a.ne PERF_TEST_AU_EDT_DL_DR_STR;

	[FixedAddressValueType]
	internal static a.nf PERF_TEST_PF_A;

	[FixedAddressValueType]
	internal static a.ng KR_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal static int gFotc_McFrq_bk;

	/// <summary>
	/// The min, average and max floats for one quantity (gSnrMinLin, gSnrAvgLin, gSnrMaxLin, and
	/// the matching gRssi set) are separate fields. Nothing keeps min &lt;= average &lt;= max, so
	/// any code that updates one of them has to keep the other two consistent itself.
	/// </summary>
	[FixedAddressValueType]
	internal static float gSnrMinLin;

	[FixedAddressValueType]
	internal static a.nh LORA_PERF_MEASURED_GW_FREQ_ERR;

	[FixedAddressValueType]
	internal static int gFotc_FrgPad_bk;

	[FixedAddressValueType]
	internal static a.ni LORA_PERF_RX2_SENS_CRITERIA_BACKUP;

	[FixedAddressValueType]
	internal static double gNst_Sg_ploss_back;

	[FixedAddressValueType]
	internal static int gGwNrt_Sens_Tested_flag;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType evt;

	[FixedAddressValueType]
	internal static a.nj CERTI_EU_TEST_ITEM_NAME;

	[FixedAddressValueType]
	internal static double KR_CERTI_RX12_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static int gMfgSeqNum;

	[FixedAddressValueType]
	internal static a.nk US_CERT_ITEM_SUB_IDX;

	[FixedAddressValueType]
	internal static a.nl CK_KR_CERTI_TESTING_ITEMS;

	[FixedAddressValueType]
	internal static double gBconFreq_EU8;

	[FixedAddressValueType]
	internal static double gNst_Sg_freq_back;

	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_AS;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_AU;

	[FixedAddressValueType]
	internal static a.nm PERF_TEST_IN_EDT_DL_DR_STR_V104;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_dut_type;

	[FixedAddressValueType]
	internal static a.nn RWC5020_USAGE_1_PERF;

	[FixedAddressValueType]
	internal static int gFuotaPadSize;

	[FixedAddressValueType]
	internal static a.no PERF_TEST_ITEM_TITLE_RX2_US_BACK;

	[FixedAddressValueType]
	internal static a.np PERF_TEST_AS_GWT_UL_DR_STR_V104;

	[FixedAddressValueType]
	internal static double gGwTxtablePathloss;

	[FixedAddressValueType]
	internal static _tester_mode_t gTesterMode;

	[FixedAddressValueType]
	internal static int gIN_CH_MASK_OTAA;

	[FixedAddressValueType]
	internal static int gGetting_link_msg;

	[FixedAddressValueType]
	internal static a.nq IN_CERTI_SUB_ITEMS_NUM;

	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_KR;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_in_865;

	[FixedAddressValueType]
	internal static a.nr CERTI_KR_TEST_ITEM_SHORT_STR;

	[FixedAddressValueType]
	internal static ushort gChMask_AU_0;

	[FixedAddressValueType]
	internal static int IDX_END_OF_RX2;

	[FixedAddressValueType]
	internal static a.ns PERF_TEST_AS_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal static double gBconFreq_RU;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_exec_edt_cert_stop;

	[FixedAddressValueType]
	internal static int gNst_Sg_sf;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_tx_stop;

	[FixedAddressValueType]
	internal static ushort gChMask_CN_4;

	[FixedAddressValueType]
	internal static int gResizingScrt_flag;

	[FixedAddressValueType]
	internal static int gInCertCheckChanging;

	[FixedAddressValueType]
	internal static a.nt PERF_ITEM_TEST_TIME_GW;

	[FixedAddressValueType]
	internal static a.nu PERF_TEST_US_EDT_DL_DR_STR;

	/// <summary>
	/// This field is written in capitals like a constant, but it is mutable and holds 0.0 until
	/// assigned. A double range divided by it then gives positive infinity, or NaN for 0/0, rather
	/// than throwing. A loop that steps by it would not advance.
	/// </summary>
	[FixedAddressValueType]
	internal static double MIN_POW_STEP_VAL;

	[FixedAddressValueType]
	internal static int gGwCwTestedPlSize;

	[FixedAddressValueType]
	internal static a.nv LORA_PERF_GW_TESTING_NUM_PACKET;

	[FixedAddressValueType]
	internal static a.nw PERF_TEST_KR_GWT_UL_RX2_DR_STR;

	[FixedAddressValueType]
	internal static int gMfg_tx_pol;

	[FixedAddressValueType]
	internal static int gFotc_FrgSs;

	[FixedAddressValueType]
	internal static a.ny CW_INF_COND_TESTING;

	[FixedAddressValueType]
	internal static a.nz PERF_TEST_IL_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_per_cir;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_beacon_dr;

	[FixedAddressValueType]
	internal static int gFotr_FrgPad;

	[FixedAddressValueType]
	internal static double IN_CERTI_RX12_TARGET_PER;

	[FixedAddressValueType]
	internal static a.oa HDD_SERIAL_PELTAVO_TEST;

	[FixedAddressValueType]
	internal static a.ob CERTI_FUOTA_TEST_RESULT;

	[FixedAddressValueType]
	internal static int gGwFofsTestedPlSize;

	[FixedAddressValueType]
	internal static a.oc gGwtNrtFreqUlDefault_IN;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_US;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_sens_graph;

	[FixedAddressValueType]
	internal static double LORA_PERF_RX1_LAST_POW_STEP;

	/// <summary>
	/// A plain int flag carries no memory barrier. When one thread sets it and another polls it,
	/// the reader may keep seeing the old value unless the code uses Volatile.Read and
	/// Volatile.Write, Interlocked, or a lock. This applies to every flag here that threads share.
	/// </summary>
	[FixedAddressValueType]
	internal static int gScannig_comp_thread_alive;

	[FixedAddressValueType]
	internal static int gPERF_EMU_CNT;

	[FixedAddressValueType]
	internal static a.od LORA_PERF_PING_MEASURED_PER;

	[FixedAddressValueType]
	internal static int gFOR_RUN_NUM;

	[FixedAddressValueType]
	internal static int gFotc_FrgNb_bk;

	[FixedAddressValueType]
	internal static a.oe PERF_TEST_ITEM_RX2;

	[FixedAddressValueType]
	internal static int gNst_Sg_sig_mode;

	[FixedAddressValueType]
	internal static decimal gMfgFskFmDev;

	[FixedAddressValueType]
	internal static int gCertTreeInitializingFlag;

	[FixedAddressValueType]
	internal static int gCurGwTestSel;

	[FixedAddressValueType]
	internal static int IN_CERTI_RX12_PACKET_NUM_BACKUP;

	[FixedAddressValueType]
	internal static a.of gPERF_EMU_POW;

	[FixedAddressValueType]
	internal static int gInCerti_NodeLevel;

	[FixedAddressValueType]
	internal static a.og LORA_PERF_RX1_SENS_CRITERIA_BACKUP;

	[FixedAddressValueType]
	internal static a.oh LORA_PERF_PING_TESTING_POW_START;

	[FixedAddressValueType]
	internal static int gNst_Sg_pre_sz_back;

	[FixedAddressValueType]
	internal static int US_CERTI_07_01_RX2_DR_BACKUP;

	[FixedAddressValueType]
	internal static int gPerfLbtDoneTime;

	[FixedAddressValueType]
	internal static decimal gProtGwHour;

	[FixedAddressValueType]
	internal static int gLORA_PERF_DUT_TYPE;

	[FixedAddressValueType]
	internal static int gMfg_rx_g;

	[FixedAddressValueType]
	internal static a.oi gGwtNrtFreqDlDefault_IN;

	[FixedAddressValueType]
	internal static int gEuCertCheckChanging;

	[FixedAddressValueType]
	internal static int gGwNrtRssiStopPow;

	[FixedAddressValueType]
	internal static int gChMaskChaging_flag;

	[FixedAddressValueType]
	internal static double gNst_Sa_ploss_back;

	[FixedAddressValueType]
	internal static int gClaaGrpModeA;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_pow_all_min;

	[FixedAddressValueType]
	internal static double gFotc_FrgDes_bk;

	[FixedAddressValueType]
	internal static float gSnrAvgLin;

	[FixedAddressValueType]
	internal static int US_CERTI_RX12_PACKET_NUM_BACKUP;

	[FixedAddressValueType]
	internal static a.oj CERT_EU_ITEM_CATEGORY;

	[FixedAddressValueType]
	internal static double SK_CERTI_17_TARGET_PER;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_TESTED_POW_CRI_MIN;

	[FixedAddressValueType]
	internal static a.ok LORA_PERF_RX2_FREQ_BACKUP;

	[FixedAddressValueType]
	internal static a.ol HDD_SERIAL_PELTAVO_TEST2;

	[FixedAddressValueType]
	internal static int AS_CERTI_RX12_PACKET_NUM;

	[FixedAddressValueType]
	internal static int IDX_GWT_POW;

	[FixedAddressValueType]
	internal static int IDX_STT_OF_RX2;

	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_EU4;

	[FixedAddressValueType]
	internal static a.om PERF_TEST_AS_GWT_UL_RX2_DR_STR_V103;

	[FixedAddressValueType]
	internal static a.oo ALL_ITEM_ESTI_TIME;

	[FixedAddressValueType]
	internal static a.op PERF_ITEM_TEST_NON_REG;

	[FixedAddressValueType]
	internal static a.oq LORA_PERF_RX1_MEASURING_PER_POW;

	[FixedAddressValueType]
	internal static a.os PERF_TEST_RESULT_PING;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_num_ptks;

	[FixedAddressValueType]
	internal static int gGwRssiTestingPkt;

	[FixedAddressValueType]
	internal static int gKrCerti_Sub_idx;

	[FixedAddressValueType]
	internal static a.ot LORA_PERF_MEASURED_CH_AV;

	[FixedAddressValueType]
	internal static a.ou PERF_TEST_ITEM_TITLE_BACK_SIMPLE_US_UL;

	[FixedAddressValueType]
	internal static int gPerfTestedRegion;

	[FixedAddressValueType]
	internal static int gPrvMfgState;

	/// <summary>
	/// This raw handle is held as void* and starts null. CloseHandle below is the matching release.
	/// port_open is a separate bool, so keeping it in step with whether this handle is live is the
	/// caller's job. Closing the handle without clearing the field leaves a value that a second
	/// close would pass again.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* hPort;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_exec_edt_cert_start;

	[FixedAddressValueType]
	internal static int gFotc_FrgNb;

	[FixedAddressValueType]
	internal static int gNst_Sg_rx_pol;

	[FixedAddressValueType]
	internal static int gMfg_to;

	[FixedAddressValueType]
	internal static a.ov LORA_PERF_RXC_TESTING_SENS_CRITERIA;

	[FixedAddressValueType]
	internal static int gProtClaaMode;

	[FixedAddressValueType]
	internal static int gNUM_KZ_GW_CH_MASK;

	[FixedAddressValueType]
	internal static int gGwNrt_TxTable_Tested_flag;

	[FixedAddressValueType]
	internal static a.ow gPER_TESTING_TARGET_DL_FREQ_LIST;

	[FixedAddressValueType]
	internal static a.ox gGwtNrtFreqDlDefault_CN;

	[FixedAddressValueType]
	internal static int gCurrItemElpsTime;

	[FixedAddressValueType]
	internal static int gGeneratingDoc_Flag;

	[FixedAddressValueType]
	internal static int RWC_FUOTA_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_KZ;

	[FixedAddressValueType]
	internal static a.oy LORA_EDT_MACS_WO_TM;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_per_cri;

	[FixedAddressValueType]
	internal static a.oz LORA_PERF_GW_MEASURED_CH_AV;

	[FixedAddressValueType]
	internal static a.pa LORA_CFG_RX2_TESTED_DR;

	[FixedAddressValueType]
	internal static int gRunStopFlag;

	[FixedAddressValueType]
	internal static int gDrawingCwInf_flag;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_fpending;

	[FixedAddressValueType]
	internal static a.pb CERT_FUOTA_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_03_01_CK;

	[FixedAddressValueType]
	internal static double gFotc_FrgDes;

	[FixedAddressValueType]
	internal static a.pc LORA_PERF_RX2_TESTED_SENS_CRITERIA;

	[FixedAddressValueType]
	internal static int gGwTxpowTestedPlSize;

	[FixedAddressValueType]
	internal static a.pd LORA_PERF_RX2_DR_BK;

	[FixedAddressValueType]
	internal static int gMfg_sf_back;

	[FixedAddressValueType]
	internal static double US_CERTI_RX12_TARGET_POW_BACKUP;

	[FixedAddressValueType]
	internal static a.pe LORA_PERF_GW_TESTED_POW_STEP;

	[FixedAddressValueType]
	internal static int gCnChGrpClaa;

	[FixedAddressValueType]
	internal static int gGwPERTestedPlSize;

	[FixedAddressValueType]
	internal static a.pf PERF_ITEM_TEST_RX1_TIME_ED;

	[FixedAddressValueType]
	internal static int gMfg_rx_pol;

	[FixedAddressValueType]
	internal static int gLinkMessageLog_Flag;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_tx_status;

	[FixedAddressValueType]
	internal static int gUsCertiSelCnt;

	[FixedAddressValueType]
	internal static a.pg SK_CERTI_POW_MIN;

	[FixedAddressValueType]
	internal static int gSetMacCmd_Flag;

	[FixedAddressValueType]
	internal static ushort gChMask_AU_4;

	[FixedAddressValueType]
	internal static int gFotc_FrgIdx;

	[FixedAddressValueType]
	internal static int gMfg_pkt_num;

	/// <summary>
	/// An identifier kept as a decimal holds integers exactly, but bitwise operators and
	/// hexadecimal formatting need an integer type first, for example
	/// ((uint)gProtNetId).ToString("X6"). That cast throws OverflowException for values below 0 or
	/// above 4294967295.
	/// </summary>
	[FixedAddressValueType]
	internal static decimal gProtNetId;

	[FixedAddressValueType]
	internal static int gUS_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static a.ph CERTI_IN_TEST_ITEM_NAME;

	[FixedAddressValueType]
	internal static int gMfg_bw;

	[FixedAddressValueType]
	internal static int gPERF_PER_ED_TARGET_MASK_VAL;

	[FixedAddressValueType]
	internal static a.pi PERF_TEST_ITEM_TITLE_RX2_BACK;

	[FixedAddressValueType]
	internal static a.pj LORA_PERF_RX1_TESTING_NUM_PACKET;

	[FixedAddressValueType]
	internal static int gFuotaRwciTestingCnt;

	[FixedAddressValueType]
	internal static int gNst_Sa_network_back;

	[FixedAddressValueType]
	internal static int gMfg_bw_back;

	[FixedAddressValueType]
	internal static int gMfgFnctMode;

	[FixedAddressValueType]
	internal static int gICAMode;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_network;

	[FixedAddressValueType]
	internal static a.pk CERT_FUOTA_ITEM_ESTI_TIME;

	[FixedAddressValueType]
	internal static ushort gChMask_US_3;

	[FixedAddressValueType]
	internal static double AppVerSubVer;

	[FixedAddressValueType]
	internal static int gGwSENSTestedPkt;

	[FixedAddressValueType]
	internal static int gMfg_fsk_fm_dev_back;

	[FixedAddressValueType]
	internal static a.pl GW_FOFS_TESTING_VAL;

	[FixedAddressValueType]
	internal static a.pm LORA_PERF_PING_NUM_POW_BACKUP;

	[FixedAddressValueType]
	internal static double gBconFreq_KR;

	[FixedAddressValueType]
	internal static int gGwRssiTestingPlSize;

	[FixedAddressValueType]
	internal static bool port_open;

	[FixedAddressValueType]
	internal static int gUsCertiTestingCnt;

	[FixedAddressValueType]
	internal static a.pp RX2_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal static double gGwRssiPathloss;

	[FixedAddressValueType]
	internal static double gNst_Sa_tx_intv_back;

	[FixedAddressValueType]
	internal static double gAsChMode_Ofs_1;

	[FixedAddressValueType]
	internal static a.pq CERTI_ALL_TEST_PURPOSE;

	[FixedAddressValueType]
	internal static int gOpeningDutDataflag;

	[FixedAddressValueType]
	internal static int gPerfRegionIdx;

	[FixedAddressValueType]
	internal static a.pr CERTI_US_TEST_PURPOSE;

	[FixedAddressValueType]
	internal static a.ps PERF_GW_TEST_RESULT;

	[FixedAddressValueType]
	internal static a.pt gGwtNrtFreqDlDefault_KR;

	[FixedAddressValueType]
	internal static a.pu LORA_PERF_ED_PING_MEASURING_PER_VAL;

	[FixedAddressValueType]
	internal static a.pv LORA_PERF_MEASURED_ED_FREQ_ERR;

	[FixedAddressValueType]
	internal static int gDabInfoPopNum;

	[FixedAddressValueType]
	internal static decimal gProtDevAddr;

	[FixedAddressValueType]
	internal static a.pw HDD_SERIAL_PELTAVO_TEST3;

	[FixedAddressValueType]
	internal static float gGwTxpowTestedPstep;

	[FixedAddressValueType]
	internal static a.px PERF_TEST_AU_EDT_UL_DR_STR;

	[FixedAddressValueType]
	internal static int gMfg_rx_g_back;

	[FixedAddressValueType]
	internal static double gNst_Sg_tx_pow_back;

	[FixedAddressValueType]
	internal static double gNst_Sa_freq;

	[FixedAddressValueType]
	internal static a.py CN_CH_V103_GROUP_MODE_CLAA;

	[FixedAddressValueType]
	internal static int gPrvSelectedList;

	[FixedAddressValueType]
	internal static a.pz LORA_PERF_RX2_TESTING_NUM_PACKET;

	[FixedAddressValueType]
	internal static a.qa LORA_PERF_RXC_TESTED_NUM_PACKET;

	[FixedAddressValueType]
	internal static a.qb LORA_PERF_RXC_TESTED_SENS_CRITERIA;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_num_ptks;

	[FixedAddressValueType]
	internal static int gXPIX_PER;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_rssi_m_graph;

	[FixedAddressValueType]
	internal static int US_CERTI_07_01_RX2_FRQ_IDX;

	[FixedAddressValueType]
	internal static int gDabInfoSelected;

	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_01_02_CK;

	[FixedAddressValueType]
	internal static a.qc LORA_PERF_PING_NUM_PACKET_BACKUP;

	[FixedAddressValueType]
	internal static double gNst_Sg_tout_back;

	[FixedAddressValueType]
	internal static int gNst_Sa_pre_size;

	[FixedAddressValueType]
	internal static a.qd GW_TXTBL_TESTED_VAL;

	[FixedAddressValueType]
	internal static a.qe LORA_PERF_RX2_POW_STEP_BACKUP;

	[FixedAddressValueType]
	internal static int gAsCertiSelCnt;

	[FixedAddressValueType]
	internal static a.qf PERF_TEST_AS_EDT_DL_DR_STR_V104;

	[FixedAddressValueType]
	internal static a.qg EU_CERT_ITEM_SUB_IDX;

	[FixedAddressValueType]
	internal static a.qh LORA_PERF_GW_TESTED_NUM_PACKET;

	[FixedAddressValueType]
	internal static int gMfg_fsk_dr;

	[FixedAddressValueType]
	internal static a.qi EU_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static a.qj LORA_PERF_PING_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.qk SKT_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_per_graph;

	[FixedAddressValueType]
	internal static int gMfg_pl_sz;

	[FixedAddressValueType]
	internal static int gPERF_POW_GW_TARGET_MASK_VAL;

	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_03_02_CK;

	[FixedAddressValueType]
	internal static double SK_CERTI_18_TARGET_PER;

	[FixedAddressValueType]
	internal static int RWC5020_CMD_MAX;

	[FixedAddressValueType]
	internal static int gScannig_ip_thread_alive;

	[FixedAddressValueType]
	internal static int gPERF_PER_GW_TARGET_MASK_VAL;

	[FixedAddressValueType]
	internal static int gFotr_FrgSz;

	[FixedAddressValueType]
	internal static a.ql PERF_TEST_ITEM_POW;

	[FixedAddressValueType]
	internal static int gNUM_IL_GW_CH_MASK;

	[FixedAddressValueType]
	internal static int gThisSizeHeight;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_interval;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_cn_470;

	[FixedAddressValueType]
	internal static a.qm CERTI_KR_TEST_ITEM;

	[FixedAddressValueType]
	internal static int gNst_Sa_network;

	[FixedAddressValueType]
	internal static ushort gChMask_AU_3;

	[FixedAddressValueType]
	internal static int gWaitingSpRsp;

	[FixedAddressValueType]
	internal static a.qn SK_CERTI_POW_MAX_BACKUP;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_tx_ptype;

	[FixedAddressValueType]
	internal static a.qo PERF_TEST_ITEM_B;

	[FixedAddressValueType]
	internal static int gRU_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static int gFotr_McGrp;

	[FixedAddressValueType]
	internal static int gUsCerti_NodeIndex;

	[FixedAddressValueType]
	internal static int gLaDumpFlag;

	[FixedAddressValueType]
	internal static a.qp LORA_PERF_RX1_TESTED_SENS_CRITERIA;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_payload_type;

	[FixedAddressValueType]
	internal static a.qq CERTI_EU_TEST_PURPOSE;

	[FixedAddressValueType]
	internal static a.qr PERF_TEST_ITEM_TITLE_BACK;

	[FixedAddressValueType]
	internal static a.qs LORA_PERF_RX2_NUM_PACKET_BACKUP;

	[FixedAddressValueType]
	internal static int gNst_Sa_rx_pol_back;

	[FixedAddressValueType]
	internal static int gRead_gw_auto_data_flag;

	[FixedAddressValueType]
	internal static a.qt gCkGwtNrtFreqSf_RxAll;

	[FixedAddressValueType]
	internal static int gPerfPow_Scenario;

	[FixedAddressValueType]
	internal static a.qu LORA_PERF_GW_MEASURED_SENS_BACKUP;

	[FixedAddressValueType]
	internal static int gKR_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static int gFotc_FrgSz_bk;

	[FixedAddressValueType]
	internal static int gNst_Sg_bw;

	[FixedAddressValueType]
	internal static a.qv in_gwt_ul_abp_ch_list;

	[FixedAddressValueType]
	internal static a.qw kr_gwt_dl_abp_ch_list;

	[FixedAddressValueType]
	internal static int gCfgRx2Dr;

	[FixedAddressValueType]
	internal static double gStartValue;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_edt_cert_item;

	[FixedAddressValueType]
	internal static a.qx LORA_PERF_RX1_TESTING_POW_START;

	[FixedAddressValueType]
	internal static double gMfg_pow_dcri;

	[FixedAddressValueType]
	internal static a.qy LORA_PERF_GW_SENS_CRITERIA_BACKUP;

	[FixedAddressValueType]
	internal static int gNst_Sg_rx_g_back;

	[FixedAddressValueType]
	internal static int gFuncRegionIdx;

	[FixedAddressValueType]
	internal static a.qz GW_ADJ_TESTED_COND;

	[FixedAddressValueType]
	internal static double fcr;

	[FixedAddressValueType]
	internal static a.ra US_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static int gProtClassbPeriodicDl;

	[FixedAddressValueType]
	internal static double gPingFreq_CN;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_cwinf_graph;

	[FixedAddressValueType]
	internal static double gRegionPowOfs;

	[FixedAddressValueType]
	internal static int gGwSENSTestingPlSize;

	[FixedAddressValueType]
	internal static int gPrvRegionIdx;

	[FixedAddressValueType]
	internal static a.rc LORA_PERF_RXC_TESTING_POW_STEP;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_pow_ch_mask0;

	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_05_01_CK;

	[FixedAddressValueType]
	internal static a.rd LORA_PERF_GW_POW_START_BACKUP;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_IN;

	[FixedAddressValueType]
	internal static a.re LORA_PERF_RX2_TESTING_POW_START;

	[FixedAddressValueType]
	internal static a.rf PERF_TEST_ITEM_TITLE_CLB_US_BACK;

	[FixedAddressValueType]
	internal static a.rh CW_INF_SPEC;

	[FixedAddressValueType]
	internal static a.ri PERF_ITEM_TEST_POW_TIME_ED;

	[FixedAddressValueType]
	internal static a.rj SK_CERTI_18_TARGET_POW;

	[FixedAddressValueType]
	internal static a.rk ru_gwt_ul_abp_ch_list;

	[FixedAddressValueType]
	internal static a.rl eu4_gwt_dl_abp_ch_list;

	[FixedAddressValueType]
	internal static int gOpeningPrjIniFlag;

	[FixedAddressValueType]
	internal static a.rm CERTI_IN_TEST_ITEM_SHORT_STR;

	[FixedAddressValueType]
	internal static decimal gProtBeaconPingPeri;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_tx_num_pack;

	[FixedAddressValueType]
	internal static int gEU4_CH_MASK_OTAA;

	[FixedAddressValueType]
	internal static int gGwAdjTestedPkt;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_tx_sf;

	[FixedAddressValueType]
	internal static decimal gProtGwYear;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_op_tata;

	[FixedAddressValueType]
	internal static int LORA_PERF_MEASURING_POW_IDX;

	[FixedAddressValueType]
	internal static int gNst_Sa_Rx_AGC;

	[FixedAddressValueType]
	internal static a.rn GW_RSSI_TESTING_VAL;

	[FixedAddressValueType]
	internal static int gAsCerti_Sub_idx;

	[FixedAddressValueType]
	internal static int gIN_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static ushort gChMask_CN_2;

	[FixedAddressValueType]
	internal static a.ro region_pwer_offset;

	[FixedAddressValueType]
	internal static int KR_CERTI_RX12_PACKET_NUM;

	[FixedAddressValueType]
	internal static int gDoRefrashPer;

	[FixedAddressValueType]
	internal static ushort gChMask_US_2;

	[FixedAddressValueType]
	internal static a.rp PERF_TEST_KR_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_pow_ch_0_min;

	[FixedAddressValueType]
	internal static a.rq LORA_PERF_RX1_TESTING_TARGET_PER;

	[FixedAddressValueType]
	internal static int gInCerti_NodeIndex;

	[FixedAddressValueType]
	internal static int gCertChkChanged;

	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_04_01_CK;

	[FixedAddressValueType]
	internal static float gRssiMaxLin;

	[FixedAddressValueType]
	internal static decimal gProtLinkMargin;

	[FixedAddressValueType]
	internal static int gFotr_FrgIdx;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_pow_dcri;

	[FixedAddressValueType]
	internal static int gGwFofsTestingPlSize;

	[FixedAddressValueType]
	internal static decimal gProtRfTxPow;

	[FixedAddressValueType]
	internal static double gFotr_McIntv;

	[FixedAddressValueType]
	internal static int gUsCerti_Sub_idx;

	[FixedAddressValueType]
	internal static int gGwNrt_Rssi_Tested_flag;

	[FixedAddressValueType]
	internal static int gAllCerti_Title_idx;

	[FixedAddressValueType]
	internal static int gGwAdjTestingPlSize;

	[FixedAddressValueType]
	internal static a.rr CERTI_IN_TEST_ITEM;

	[FixedAddressValueType]
	internal static a.rs PERF_TEST_IL_GWT_UL_RX2_DR_STR;

	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_IL;

	[FixedAddressValueType]
	internal static int gUpdating_dut_list_flag;

	[FixedAddressValueType]
	internal static int gSkipFlag;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_lic_gwt;

	[FixedAddressValueType]
	internal static int gFotc_FwVer_bk;

	[FixedAddressValueType]
	internal static int gProtNwType;

	[FixedAddressValueType]
	internal static int gMfgBw;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_prot_adr_ack_req;

	[FixedAddressValueType]
	internal static int gFotc_FrgPad;

	[FixedAddressValueType]
	internal static int gMfgDoneTime;

	[FixedAddressValueType]
	internal static int gCnChGrp20A;

	[FixedAddressValueType]
	internal static int gChaing_ping_freq;

	[FixedAddressValueType]
	internal static int gNUM_EU8_GW_CH_MASK;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_tout;

	[FixedAddressValueType]
	internal static a.rt LORA_PERF_RXC_POW_STEP_BACKUP;

	[FixedAddressValueType]
	internal static a.ru LORA_PERF_RX1_MEASURED_SENS;

	[FixedAddressValueType]
	internal static int gCnChGrp26B;

	[FixedAddressValueType]
	internal static int gFuotaCertiSelCnt;

	[FixedAddressValueType]
	internal static int gLinkTheadStop_flag;

	[FixedAddressValueType]
	internal static a.rv KR_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static a.rw PERF_ITEM_TESTED_LBT;

	[FixedAddressValueType]
	internal static int gPerfNonRegElapsedTime;

	[FixedAddressValueType]
	internal static int gMfg_tx_pol_back;

	[FixedAddressValueType]
	internal static int SK_CERTI_17_PACKET_NUM;

	[FixedAddressValueType]
	internal static int gFuotaRWCElapsedTime;

	[FixedAddressValueType]
	internal static int gNst_Sg_fsk_dr;

	[FixedAddressValueType]
	internal static int gInvalidate_gw_flag;

	[FixedAddressValueType]
	internal static a.rx gCkGwtNrtFreqSf_TxAll;

	[FixedAddressValueType]
	internal static a.ry LORA_PERF_PING_MEASURED_SENS_BACKUP;

	[FixedAddressValueType]
	internal static a.rz Lora_lic_name;

	[FixedAddressValueType]
	internal static int gJumpedFromSKTCerti;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType ffg;

	[FixedAddressValueType]
	internal static double gFotr_McFrq;

	[FixedAddressValueType]
	internal static double gNst_Sa_tout_back;

	[FixedAddressValueType]
	internal static double gPingFreq_EU8;

	[FixedAddressValueType]
	internal static a.sa CERTI_AS_TEST_ITEM_NAME;

	[FixedAddressValueType]
	internal static int gNst_Sg_sig_mode_back;

	[FixedAddressValueType]
	internal static int gUS_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static int gdir;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType ffn;

	[FixedAddressValueType]
	internal static int US_CERTI_08_01_RCV_DELAY_BACKUP;

	[FixedAddressValueType]
	internal static int gUsCerti_NodeLevel;

	[FixedAddressValueType]
	internal static int gMfgRxPol;

	[FixedAddressValueType]
	internal static int g_RunStatCnt;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_eu_868;

	[FixedAddressValueType]
	internal static a.sb CK_AS_CERTI_TESTING_ITEMS;

	[FixedAddressValueType]
	internal static int gRemoteCmdBnum;

	[FixedAddressValueType]
	internal static a.sc LORA_PERF_RX2_TESTING_SENS_CRITERIA;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_pow_ch_0_max;

	[FixedAddressValueType]
	internal static a.sd LORA_PERF_RXC_POW_START_BACKUP;

	[FixedAddressValueType]
	internal static a.se PERF_TEST_GW_ITEM;

	[FixedAddressValueType]
	internal static double gBconFreq_US;

	[FixedAddressValueType]
	internal static a.sf gGwtNrtTxFreq;

	[FixedAddressValueType]
	internal static double gPingFreq_US;

	[FixedAddressValueType]
	internal static int gLbtTestIdx;

	[FixedAddressValueType]
	internal static int gGwCwTestingPkt;

	[FixedAddressValueType]
	internal static a.sg PERF_GW_TEST_RESULT_OLD;

	[FixedAddressValueType]
	internal static int gRU_MIN_CH_MASK;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_prot_ack;

	[FixedAddressValueType]
	internal static int gAllCerti_NodeLevel;

	[FixedAddressValueType]
	internal static decimal gMfgPlSize;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_eu_433;

	[FixedAddressValueType]
	internal static int RWC_FUOTA_TESTED_ITEM;

	[FixedAddressValueType]
	internal static a.sh PERF_ITEM_TESTED_NON_REG;

	[FixedAddressValueType]
	internal static decimal gMfgPerSize;

	[FixedAddressValueType]
	internal static int gKZ_CH_MASK_OTAA;

	[FixedAddressValueType]
	internal static int gFotr_FrgSs;

	[FixedAddressValueType]
	internal static double gFotc_McAdr;

	[FixedAddressValueType]
	internal static a.si LORA_PERF_GW_MEASURING_PER_VAL;

	[FixedAddressValueType]
	internal static int gPERF_EMU_ERR;

	[FixedAddressValueType]
	internal static a.sj gGwtNrtFreqUlDefault_RU;

	[FixedAddressValueType]
	internal static int gSetting_Ch_Group;

	[FixedAddressValueType]
	internal static a.sk SK_CERT_ITEM_SUB_IDX;

	[FixedAddressValueType]
	internal static a.sl LORA_PERF_RX2_MEASURED_PER;

	[FixedAddressValueType]
	internal static a.sm CK_IN_CERTI_TESTING_ITEMS;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe fgj;

	[FixedAddressValueType]
	internal static a.sn PERF_ITEM_TESTED_PING_TIME_ED;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_fcnt_mode;

	[FixedAddressValueType]
	internal static a.sq AS_CERT_ITEM_SUB_IDX;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_TESTING_POW_CRI_MIN;

	[FixedAddressValueType]
	internal static int IDX_END_OF_RX1;

	[FixedAddressValueType]
	internal static int gNst_Sa_cr_back;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_tx_lora;

	[FixedAddressValueType]
	internal static a.sr LORA_PERF_PING_MEASURED_SENS;

	[FixedAddressValueType]
	internal static int gKR_CH_MASK_OTAA;

	[FixedAddressValueType]
	internal static int gPerfRx2CheckChanging;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_pl_size;

	[FixedAddressValueType]
	internal static int gOpeningPrjFlag;

	[FixedAddressValueType]
	internal static a.ss GW_ADJ_FREQ_CHECKED;

	[FixedAddressValueType]
	internal static a.st LORA_PERF_RX1_POW_STEP_BACKUP;

	[FixedAddressValueType]
	internal static int gProtPerfTestClass;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_prot_fcnt_mode;

	[FixedAddressValueType]
	internal static int gSkCerti_NodeIndex;

	[FixedAddressValueType]
	internal static a.su CERTI_ALL_TEST_ITEM_SHORT_STR;

	[FixedAddressValueType]
	internal static int gGwPERTestingPkt;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_edt_cert_item_none;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_link_act_status;

	[FixedAddressValueType]
	internal static double gFotc_McGrp_bk;

	[FixedAddressValueType]
	internal static int gSubIpValid;

	[FixedAddressValueType]
	internal static a.sv LORA_PERF_RX2_TESTED_NUM_PACKET;

	[FixedAddressValueType]
	internal static int gMfg_sf;

	[FixedAddressValueType]
	internal static int gMfgMsgRead_Busy_Flag;

	[FixedAddressValueType]
	internal static a.sw CERTI_ALL_TEST_RESULT;

	[FixedAddressValueType]
	internal static a.sx PERF_TEST_IL_EDT_DL_DR_STR;

	[FixedAddressValueType]
	internal static int gNst_Sa_sig_mode_back;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_tx_psize;

	[FixedAddressValueType]
	internal static a.sy gGwtNrtFreqUlDefault_KR;

	[FixedAddressValueType]
	internal static int gMfg_rx_gain_warn_to;

	[FixedAddressValueType]
	internal static int gRWC5020_IsConnected;

	[FixedAddressValueType]
	internal static a.sz ALL_CERT_ITEM_SUB_IDX;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_mac_format;

	[FixedAddressValueType]
	internal static a.ta CERTI_US_TEST_ITEM;

	[FixedAddressValueType]
	internal static decimal gProtMacRspBat;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_prot_fcnt;

	[FixedAddressValueType]
	internal static int gSetting_region_ch_info;

	[FixedAddressValueType]
	internal static a.tc CERTI_FUOTA_TEST_ITEM;

	[FixedAddressValueType]
	internal static a.td CERTI_AS_TEST_ITEM;

	[FixedAddressValueType]
	internal static a.te PERF_ITEM_TESTED_RXC_TIME_ED;

	[FixedAddressValueType]
	internal static int gNst_Sg_Rx_AGC;

	[FixedAddressValueType]
	internal static double gBconFreq_CN;

	[FixedAddressValueType]
	internal static int gChecking_gw_adj;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_op_skt;

	[FixedAddressValueType]
	internal static int gPerfNonRegDoneTime;

	[FixedAddressValueType]
	internal static a.tg KR_ITEM_ESTI_TIME;

	[FixedAddressValueType]
	internal static int gLORA_PERF_ED_REGION;

	[FixedAddressValueType]
	internal static a.th PERF_TEST_ITEM_TITLE_CLB_BACK;

	[FixedAddressValueType]
	internal static int gNst_Sa_rx_g_back;

	[FixedAddressValueType]
	internal static int gShowPeriodicDutRsp;

	[FixedAddressValueType]
	internal static int gNst_Sg_cr;

	[FixedAddressValueType]
	internal static int gSkCertiSelCnt;

	[FixedAddressValueType]
	internal static a.ti LORA_PERF_PING_TESTED_TARGET_PER;

	[FixedAddressValueType]
	internal static int gPerGraphXRight;

	[FixedAddressValueType]
	internal static double gMfg_tx_pow;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_num_to;

	[FixedAddressValueType]
	internal static a.tj LORA_PERF_GW_TESTED_NUM_POW;

	[FixedAddressValueType]
	internal static a.tk SK_CERTI_SUB_ITEMS_NUM;

	[FixedAddressValueType]
	internal static int gPerfTestingImemCnt;

	[FixedAddressValueType]
	internal static a.tl LORA_PERF_TESTED_POW_CH_CRI_MAX;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_certi_item;

	[FixedAddressValueType]
	internal static float gRssiAvgLin;

	[FixedAddressValueType]
	internal static a.tn LORA_PERF_TESTED_POW_TARGET_CW;

	[FixedAddressValueType]
	internal static a.tp PERF_TEST_AS_EDT_DL_DR_STR_V103;

	[FixedAddressValueType]
	internal static a.tq PERF_TEST_US_EDT_UL_DR_STR;

	[FixedAddressValueType]
	internal static int gProtGwUlPeriod;

	[FixedAddressValueType]
	internal static int gChmbRemoteCmdBnum;

	[FixedAddressValueType]
	internal static int gNst_Sa_rx_pol;

	[FixedAddressValueType]
	internal static int gAU_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static int gFotc_FwVer;

	[FixedAddressValueType]
	internal static a.tr LORA_CFG_RX2_FREQ_BACKUP;

	[FixedAddressValueType]
	internal static a.ts LORA_GWT_MACS;

	[FixedAddressValueType]
	internal static int gIL_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static double gFotc_McIntv_bk;

	[FixedAddressValueType]
	internal static a.tt RWC5020_RMT_CMD_FOR_PC;

	[FixedAddressValueType]
	internal static a.tu IN_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal static int gGwRssiTestedPkt;

	[FixedAddressValueType]
	internal static a.tv gGwtNrtFreqUlDefault_AU;

	/// <summary>
	/// Converting a float to int with a cast truncates toward zero, so 0.9f becomes 0 and 2.99f
	/// becomes 2. Math.Round gives 1 and 3 for those same values.
	/// </summary>
	[FixedAddressValueType]
	internal static float gDutCmdSeqCmdIntv;

	[FixedAddressValueType]
	internal static int gRmtProcFlag;

	[FixedAddressValueType]
	internal static a.tw LORA_PERF_RX2_TESTED_FREQ;

	[FixedAddressValueType]
	internal static int gNst_Sa_fcnt_avg_n_back;

	[FixedAddressValueType]
	internal static int gShow_slide_adj_flag;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_pre_size;

	[FixedAddressValueType]
	internal static a.tx LORA_PERF_RXC_TESTING_POW_START;

	[FixedAddressValueType]
	internal static a.ty LORA_PERF_PING_TESTING_NUM_PACKET;

	[FixedAddressValueType]
	internal static double gNst_Sa_tx_pow_back;

	[FixedAddressValueType]
	internal static int gNUM_IN_GW_CH_MASK;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_MEASURED_POW_MN;

	[FixedAddressValueType]
	internal static a.tz ALL_CERTI_SUB_ITEMS_NUM;

	[FixedAddressValueType]
	internal static int US_CERTI_07_01_RX1_DR_OFS;

	[FixedAddressValueType]
	internal static a.ua LORA_PERF_RX1_TESTED_POW_STEP;

	[FixedAddressValueType]
	internal static a.ub ru_gwt_dl_abp_ch_list;

	[FixedAddressValueType]
	internal static int gUsCerti_Title_idx;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_prot_dut_type;

	[FixedAddressValueType]
	internal static a.uc CERTI_EU_TEST_ITEM;

	[FixedAddressValueType]
	internal static a.ud LORA_PERF_GW_MEASURED_PER;

	[FixedAddressValueType]
	internal static a.ue LORA_PERF_PING_TESTED_SENS_CRITERIA;

	[FixedAddressValueType]
	internal static double gMfg_tx_intv;

	[FixedAddressValueType]
	internal static int gMfgStop_Flag;

	[FixedAddressValueType]
	internal static a.uf EU_ITEM_ESTI_TIME;

	[FixedAddressValueType]
	internal static int gNst_Sg_pkt_num_back;

	[FixedAddressValueType]
	internal static double gNst_Sa_fsk_dr;

	[FixedAddressValueType]
	internal static int gPerfPerTestItemIdx;

	[FixedAddressValueType]
	internal static a.ug LORA_PERF_GW_TESTING_NUM_POW;

	[FixedAddressValueType]
	internal static int gProtAsChMode;

	[FixedAddressValueType]
	internal static ushort gChMask_US_4;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_edt_cert_status;

	[FixedAddressValueType]
	internal static int gMfg_to_back;

	[FixedAddressValueType]
	internal static int gAllCerti_Sub_idx;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_MEASURED_POW_MX;

	[FixedAddressValueType]
	internal static int gAuChGrpA;

	[FixedAddressValueType]
	internal static int gMfgCr;

	[FixedAddressValueType]
	internal static int gMfg_sig_mode_back;

	[FixedAddressValueType]
	internal static a.uh CERTI_IN_TEST_PURPOSE;

	[FixedAddressValueType]
	internal static a.ui PERF_TEST_KZ_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal static a.uj US_CH_GROUP;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_prot_fpending;

	[FixedAddressValueType]
	internal static a.uk key_err_str;

	[FixedAddressValueType]
	internal static bool gTimerPlayFlag;

	[FixedAddressValueType]
	internal static int gFotc_FrgIdx_bk;

	/// <summary>
	/// The five mask values gProtRfChMask0 to 4 are decimals, and the bitwise operators do not
	/// apply to decimal. Each must be converted to an integer type before its bits are tested:
	/// ((ushort)gProtRfChMask2 &amp; 0x0004) != 0 checks bit 2.
	/// </summary>
	[FixedAddressValueType]
	internal static decimal gProtRfChMask2;

	[FixedAddressValueType]
	internal static a.ul CN_CH_V103_GROUP_CLAA_D;

	[FixedAddressValueType]
	internal static int gAllCerti_NodeIndex;

	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_SKT;

	[FixedAddressValueType]
	internal static a.um HDD_SERIAL_PELTAVO_TEST4;

	[FixedAddressValueType]
	internal static int PERF_GW_FREQ_PF;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe fkr;

	[FixedAddressValueType]
	internal static a.uo IN_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static a.up CERT_SK_ITEM_CATEGORY;

	[FixedAddressValueType]
	internal static double EU_CERTI_RX12_TARGET_POW_BACKUP;

	[FixedAddressValueType]
	internal static int gAsOp;

	[FixedAddressValueType]
	internal static double US_CERTI_RX12_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.uq CERTI_KR_TEST_RESULT;

	[FixedAddressValueType]
	internal static int gProtAdrOnOff;

	[FixedAddressValueType]
	internal static a.ur gGwtNrtFreqUlDefault_AS;

	[FixedAddressValueType]
	internal static a.us gSubIpAddr;

	[FixedAddressValueType]
	internal static double EU_CERTI_RX12_TARGET_POW;

	[FixedAddressValueType]
	internal static int gClassSelected;

	[FixedAddressValueType]
	internal static int gKZ_CH_MASK_ABP;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_bw;

	[FixedAddressValueType]
	internal static a.ut LORA_PERF_RX2_TESTED_TARGET_PER;

	[FixedAddressValueType]
	internal static double gGwCwInfTestedTargetPer;

	[FixedAddressValueType]
	internal static a.uu CERTI_SK_TEST_ITEM_NAME;

	[FixedAddressValueType]
	internal static double gNst_Sg_tx_intv_back;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_class_b;

	[FixedAddressValueType]
	internal static a.uv GW_RSSI_TESTED_VAL;

	[FixedAddressValueType]
	internal static int gGwAutoSelIndx;

	[FixedAddressValueType]
	internal static double gFotc_McAdr_bk;

	[FixedAddressValueType]
	internal static a.uw LORA_PERF_GW_MEASURED_PER_BACKUP;

	[FixedAddressValueType]
	internal static int gJumpedFromEuCerti;

	[FixedAddressValueType]
	internal static int gNst_Sa_pkt_num;

	[FixedAddressValueType]
	internal static int gReadingRmtCmds_flag;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_au_915;

	[FixedAddressValueType]
	internal static double IN_CERTI_RX12_TARGET_POW_BACKUP;

	[FixedAddressValueType]
	internal static int gSkCerti_Title_idx;

	[FixedAddressValueType]
	internal static a.ux GW_ADJ_TESTED_VAL;

	[FixedAddressValueType]
	internal static int gNst_Sa_tx_pol_back;

	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_01_01_CK;

	[FixedAddressValueType]
	internal static int gMfgAckFlag;

	[FixedAddressValueType]
	internal static a.uy Lora_lic_val;

	[FixedAddressValueType]
	internal static a.uz LORA_PERF_RX2_POW_START_BACKUP;

	[FixedAddressValueType]
	internal static int gChangingRegionMask;

	[FixedAddressValueType]
	internal static a.va LORA_PERF_RXC_SENS_CRITERIA_BACKUP;

	[FixedAddressValueType]
	internal static a.vb LORA_PERF_RXC_NUM_PACKET_BACKUP;

	[FixedAddressValueType]
	internal static double LORA_PERF_RX2_LAST_POW_STEP;

	[FixedAddressValueType]
	internal static int gForEndIdx;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_lic_skt;

	[FixedAddressValueType]
	internal static int gProtMacRspFld;

	[FixedAddressValueType]
	internal static a.vc US_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static a.vd CERT_IN_ITEM_CATEGORY;

	[FixedAddressValueType]
	internal static a.ve LORA_PERF_RXC_TESTED_TARGET_PER;

	[FixedAddressValueType]
	internal static double gMfg_pow_ucri_back;

	[FixedAddressValueType]
	internal static a.vf EU_CERTI_SUB_ITEMS_NUM;

	[FixedAddressValueType]
	internal static int SK_CERTI_18_PACKET_NUM;

	[FixedAddressValueType]
	internal static a.vg gGwtNrtFreqDlDefault_EU8;

	[FixedAddressValueType]
	internal static int gBusyLBT;

	[FixedAddressValueType]
	internal static int gTestWoEquip;

	[FixedAddressValueType]
	internal static a.vh PERF_ITEM_TEST_RX2_TIME_ED;

	[FixedAddressValueType]
	internal static int gAsCerti_NodeLevel;

	[FixedAddressValueType]
	internal static a.vi LORA_PERF_TEST_DONE_FLAG;

	[FixedAddressValueType]
	internal static ushort gChMask_AU_1;

	[FixedAddressValueType]
	internal static int gAllTestDoneTime;

	/// <summary>
	/// The left and right edges are separate ints, and width is right minus left. Both start at 0,
	/// so the width is 0 before assignment. An int scale computed as range / width then throws
	/// DivideByZeroException, while the same division in double gives infinity.
	/// </summary>
	[FixedAddressValueType]
	internal static int gPerGraphXleft;

	[FixedAddressValueType]
	internal static int gSet_new_dut_opt;

	[FixedAddressValueType]
	internal static double gPingFreq_AS;

	[FixedAddressValueType]
	internal static decimal gProtBeaconTo;

	/// <summary>
	/// Unlike the int flags, this field is a real bool, so it can hold only true or false, and the
	/// != 0 versus == 1 question does not arise for it.
	/// </summary>
	[FixedAddressValueType]
	internal static bool gLanOpen;

	[FixedAddressValueType]
	internal static int gCN_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static int gProtRx2Dr;

	[FixedAddressValueType]
	internal static a.vk CK_ALL_CERTI_TESTING_ITEMS;

	[FixedAddressValueType]
	internal static int gGenReport;

	[FixedAddressValueType]
	internal static int gNst_Sa_pl_sz_back;

	[FixedAddressValueType]
	internal static int gCnChGrp20B;

	[FixedAddressValueType]
	internal static a.vl LORA_PERF_RXC_MEASURING_PER_POW;

	[FixedAddressValueType]
	internal static double gMfg_tx_pow_back;

	[FixedAddressValueType]
	internal static a.vm LORA_PERF_GW_TESTING_TARGET_PER;

	[FixedAddressValueType]
	internal static int gUpdata_fofs_graph;

	[FixedAddressValueType]
	internal static int US_CERTI_RX12_PACKET_NUM;

	[FixedAddressValueType]
	internal static a.vn CERTI_US_TEST_ITEM_NAME;

	[FixedAddressValueType]
	internal static decimal gMfgFskDatarate;

	[FixedAddressValueType]
	internal static int US_CERTI_02_04_RCV_DELAY;

	[FixedAddressValueType]
	internal static int gSktCerti_NodeLevel;

	[FixedAddressValueType]
	internal static a.vo EU433_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_certi_item;

	[FixedAddressValueType]
	internal static a.vp EU_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal static int SK_CERTI_17_PACKET_NUM_BACKUP;

	[FixedAddressValueType]
	internal static int LORA_PERF_GW_LAST_NUM_PACKET;

	[FixedAddressValueType]
	internal static int gPERF_EMU_ITR;

	[FixedAddressValueType]
	internal static a.vq gGwtNrtFreqUlDefault_US;

	[FixedAddressValueType]
	internal static int x_dir;

	[FixedAddressValueType]
	internal static a.vr LORA_PERF_RX1_TESTING_POW_STEP;

	[FixedAddressValueType]
	internal static int gSetScriptCmd_Flag;

	[FixedAddressValueType]
	internal static int gInCertiTestingCnt;

	[FixedAddressValueType]
	internal static a.vs LORA_PERF_RX2_TESTED_POW_START;

	[FixedAddressValueType]
	internal static double EU_CERTI_RX12_TARGET_PER;

	[FixedAddressValueType]
	internal static a.vt LORA_PERF_GW_NUM_POW_BACKUP;

	[FixedAddressValueType]
	internal static a.vu HDD_SERIAL_PELTAVO_TEST7;

	[FixedAddressValueType]
	internal static a.vv LORA_PERF_MEASURED_POW_CH_MX;

	[FixedAddressValueType]
	internal static int gNst_Sa_sf;

	[FixedAddressValueType]
	internal static a.vw RWC5020_USAGE_2_NST_LORA;

	[FixedAddressValueType]
	internal static int gAS_MIN_CH_MASK;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_pow_ch_0_avg;

	[FixedAddressValueType]
	internal static a.vx CERT_US_ITEM_CATEGORY;

	[FixedAddressValueType]
	internal static a.vy AS_DEFAULT_FREQ_923;

	[FixedAddressValueType]
	internal static int gKrTestDoneTime;

	[FixedAddressValueType]
	internal static decimal gProtGwUlInterval;

	[FixedAddressValueType]
	internal static a.vz CERTI_ALL_TEST_ITEM;

	[FixedAddressValueType]
	internal static a.wa AS_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static int gAllCertiSelCnt;

	[FixedAddressValueType]
	internal static a.wb PERF_TEST_KZ_EDT_DL_DR_STR;

	[FixedAddressValueType]
	internal static int gChangingMainMenuFlag;

	[FixedAddressValueType]
	internal static int gKR_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static double gMfg_tout_back;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_fcnt;

	[FixedAddressValueType]
	internal static int gKrCertiTestingCnt;

	[FixedAddressValueType]
	internal static a.wc CK_SK_CERTI_TESTING_ITEMS;

	[FixedAddressValueType]
	internal static a.wd PERF_TEST_RU_EDT_DL_DR_STR;

	[FixedAddressValueType]
	internal static int gMfg_fsk_dr_back;

	[FixedAddressValueType]
	internal static int gLinkMsgCnt;

	[FixedAddressValueType]
	internal static int gProgRunningFlag;

	[FixedAddressValueType]
	internal static int gfuota_flength;

	[FixedAddressValueType]
	internal static decimal gProtRfTimeOff;

	[FixedAddressValueType]
	internal static int LORA_PERF_GW_MEASURING_PER_IDX;

	[FixedAddressValueType]
	internal static int gMfg_fsk_fm_dev;

	[FixedAddressValueType]
	internal static a.we AS_ITEM_ESTI_TIME;

	[FixedAddressValueType]
	internal static int gNst_Sa_fsk_dr_back;

	[FixedAddressValueType]
	internal static ushort gChMask_CN_3;

	[FixedAddressValueType]
	internal static decimal gMfgPerCri;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_txpow_graph;

	[FixedAddressValueType]
	internal static int gDisplay_Perf_Table;

	[FixedAddressValueType]
	internal static a.wf LORA_PERF_PING_TESTING_NUM_POW;

	/// <summary>
	/// This counter is held as a float. Adding 1.0f stays exact only up to 16777216; past that
	/// point, adding 1 leaves the value unchanged because neighbouring floats are 2 apart.
	/// </summary>
	[FixedAddressValueType]
	internal static float gFadeCnt;

	[FixedAddressValueType]
	internal static bool gLoaded;

	[FixedAddressValueType]
	internal static int gPerfPer_Scenario;

	[FixedAddressValueType]
	internal static _run_mode_t gRunStat;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType fpl;

	[FixedAddressValueType]
	internal static a.wg CERTI_ALL_TEST_ITEM_NAME;

	[FixedAddressValueType]
	internal static a.wh CN_CH_V103_GROUP_ICA;

	[FixedAddressValueType]
	internal static int gChangedNstParmas_Flag;

	[FixedAddressValueType]
	internal static a.wi CW_INF_COND_DFT;

	[FixedAddressValueType]
	internal static int gNst_Sa_rx_g;

	[FixedAddressValueType]
	internal static int gNst_Sg_pre_sz;

	/// <summary>
	/// This counter is a plain int. In an unchecked context it wraps from 2147483647 to
	/// -2147483648, after which a test such as count &gt; limit turns false even though more errors
	/// were counted.
	/// </summary>
	[FixedAddressValueType]
	internal static int gEthErrCnt;

	[FixedAddressValueType]
	internal static int gSkCertiTestingCnt;

	[FixedAddressValueType]
	internal static decimal gProtBeaconLat;

	[FixedAddressValueType]
	internal static decimal gProtGwMin;

	[FixedAddressValueType]
	internal static int gIN_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static int gMfgSf;

	[FixedAddressValueType]
	internal static float gCH_VERI_FREQ_EU8;

	[FixedAddressValueType]
	internal static int gMfg_fsk_swd_sz;

	[FixedAddressValueType]
	internal static int gDisp_thread_flag;

	[FixedAddressValueType]
	internal static int gwt_nrt_result_update_wait_flag;

	[FixedAddressValueType]
	internal static int gFuotaCerti_Sub_idx;

	[FixedAddressValueType]
	internal static int gEuCertiSelCnt;

	[FixedAddressValueType]
	internal static a.wj LORA_PERF_RXC_NUM_POW_BACKUP;

	[FixedAddressValueType]
	internal static int gProtBeaconPingDr;

	[FixedAddressValueType]
	internal static int gAsTestDoneTime;

	[FixedAddressValueType]
	internal static int gResizeRefH;

	[FixedAddressValueType]
	internal static a.wk LORA_PERF_RXC_TESTING_NUM_POW;

	[FixedAddressValueType]
	internal static a.wl PERF_TEST_AU_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal static double gNst_Sa_freq_back;

	[FixedAddressValueType]
	internal static int gPerfSelectedImemCnt;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_pl;

	[FixedAddressValueType]
	internal static int LORA_PERF_GW_LAST_NUM_POW;

	[FixedAddressValueType]
	internal static a.wm LORA_PERF_RX1_TESTING_NUM_POW;

	[FixedAddressValueType]
	internal static int gTesterRecog;

	[FixedAddressValueType]
	internal static int gPnLarge_isRequested;

	[FixedAddressValueType]
	internal static a.wn LORA_PERF_PING_MEASURING_PER_POW;

	[FixedAddressValueType]
	internal static a.wo AS_DEFAULT_FREQ_920;

	[FixedAddressValueType]
	internal static int gDelDutFlag;

	[FixedAddressValueType]
	internal static int gRU_CH_MASK_OTAA;

	[FixedAddressValueType]
	internal static int gSizeChanging;

	[FixedAddressValueType]
	internal static a.wp RU_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal static a.wq LORA_CFG_RX2_DR_BK;

	[FixedAddressValueType]
	internal static a.wr LORA_PERF_RX2_TESTED_DR;

	[FixedAddressValueType]
	internal static a.ws lora_dut_ref_cmd;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_fport;

	[FixedAddressValueType]
	internal static double US_CERTI_RX12_TARGET_POW;

	[FixedAddressValueType]
	internal static double gPingFreq_KR;

	[FixedAddressValueType]
	internal static int gCertTabChanging_flag;

	[FixedAddressValueType]
	internal static int gPerfTestReportSel;

	[FixedAddressValueType]
	internal static a.wt SK_CERTI_17_TARGET_POW;

	[FixedAddressValueType]
	internal static a.wu LORA_PERF_RX1_MEASURED_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.wv LORA_PERF_RX1_TESTING_SENS_CRITERIA;

	[FixedAddressValueType]
	internal static int gEuCerti_NodeIndex;

	[FixedAddressValueType]
	internal static int gKrCerti_Title_idx;

	[FixedAddressValueType]
	internal static a.ww CERTI_AS_TEST_RESULT;

	[FixedAddressValueType]
	internal static a.wx PERF_TEST_ITEM_C;

	[FixedAddressValueType]
	internal static decimal gProtRfChMask0;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_ptype_user;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_txpowerr_graph;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_link_cw_freq;

	[FixedAddressValueType]
	internal static a.wy GW_PER_TESTED_VAL;

	[FixedAddressValueType]
	internal static int gNst_Sg_tx_pol_back;

	[FixedAddressValueType]
	internal static int gMfg_network;

	[FixedAddressValueType]
	internal static a.wz eu8_gwt_dl_abp_ch_list;

	[FixedAddressValueType]
	internal static int gForbid_band_mode_flag;

	[FixedAddressValueType]
	internal static int gGwFofsTestingPkt;

	[FixedAddressValueType]
	internal static int US_CERTI_07_01_RX2_FRQ_IDX_BACKUP;

	[FixedAddressValueType]
	internal static a.xb AS_CERTI_SUB_ITEMS_NUM;

	[FixedAddressValueType]
	internal static int gNst_Sg_fsk_sword_sz_back;

	[FixedAddressValueType]
	internal static decimal gProtBeaconLon;

	[FixedAddressValueType]
	internal static a.xc PERF_TEST_EU_EDT_DL_DR_STR;

	[FixedAddressValueType]
	internal static a.xd gGwtNrtFreqDlDefault_AU;

	/// <summary>
	/// AppVer, AppVerFamily and AppVerSubVer are three separate doubles with no combined form.
	/// Versions have to be compared part by part in order, because folding the parts into one
	/// number can make different versions compare equal.
	/// </summary>
	[FixedAddressValueType]
	internal static double AppVer;

	[FixedAddressValueType]
	internal static int gGwNrt_CW_Tested_flag;

	[FixedAddressValueType]
	internal static a.xe GW_SENS_TESTING_VAL;

	[FixedAddressValueType]
	internal static int gThread_LA_Busy_Flag;

	[FixedAddressValueType]
	internal static int gGwSENSTestedPlSize;

	[FixedAddressValueType]
	internal static int gNUM_EU4_GW_CH_MASK;

	[FixedAddressValueType]
	internal static int Form_running_flag;

	[FixedAddressValueType]
	internal static int gDemoPrjFlag;

	[FixedAddressValueType]
	internal static int gProtCnChPlan;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe fsw;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_as_923;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_link_echo_tm_len;

	[FixedAddressValueType]
	internal static int gMfg_fsk_sword_sz_back;

	[FixedAddressValueType]
	internal static int gRfCertiDoneTime;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_ptype_1111_0000;

	[FixedAddressValueType]
	internal static decimal gProtRfChMask3;

	[FixedAddressValueType]
	internal static int gCreatingDocFlag;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_POW_CRI_MIN_BACKUP;

	/// <summary>
	/// A port number fits exactly in a ushort (0 to 65535). Winsock expects the port in network
	/// byte order inside a sockaddr, so a host-order value needs htons below before it goes into
	/// the structure passed to bind.
	/// </summary>
	[FixedAddressValueType]
	internal static ushort GwPortNo;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_adr;

	[FixedAddressValueType]
	internal static int gGwAdjTestingPkt;

	[FixedAddressValueType]
	internal static int NUM_MAX_LINES_LINK_LOG;

	[FixedAddressValueType]
	internal static a.xf PERF_ITEM_TEST_LBT;

	[FixedAddressValueType]
	internal static float gRssiMinLin;

	[FixedAddressValueType]
	internal static int gNst_Sg_pl_sz;

	[FixedAddressValueType]
	internal static decimal gProtPingFreq;

	[FixedAddressValueType]
	internal static a.xg CERTI_AS_TEST_PURPOSE;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_cf;

	[FixedAddressValueType]
	internal static a.xh PERF_TEST_GW_ITEM_OLD;

	[FixedAddressValueType]
	internal static int gIL_CH_MASK_OTAA;

	[FixedAddressValueType]
	internal static a.xi gGwtNrtFreqUlDefault_EU4;

	[FixedAddressValueType]
	internal static int gInTestDoneTime;

	[FixedAddressValueType]
	internal static a.xk CERTI_US_TEST_RESULT;

	[FixedAddressValueType]
	internal static a.xl LORA_PERF_PING_POW_STEP_BACKUP;

	[FixedAddressValueType]
	internal static decimal gProtRfPathloss;

	[FixedAddressValueType]
	internal static int gProtRfRxinitGIdx;

	[FixedAddressValueType]
	internal static decimal gProtChMask;

	[FixedAddressValueType]
	internal static double IN_CERTI_RX12_TARGET_POW;

	[FixedAddressValueType]
	internal static int gIN_CH_MASK_ABP;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_ftol_graph;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_pow_ucri;

	[FixedAddressValueType]
	internal static a.xq LORA_PERF_RXC_TESTED_NUM_POW;

	[FixedAddressValueType]
	internal static a.xr LORA_PERF_RXC_MEASURED_PER;

	[FixedAddressValueType]
	internal static int gEuCerti_Title_idx;

	[FixedAddressValueType]
	internal static int gNst_Sg_cr_back;

	[FixedAddressValueType]
	internal static int gTargetMask_ck_en;

	[FixedAddressValueType]
	internal static xs fuu;

	[FixedAddressValueType]
	internal static int gMfg_cr;

	[FixedAddressValueType]
	internal static int gKR_CH_MASK_ABP;

	[FixedAddressValueType]
	internal static a.xt PERF_TEST_EU_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal static int gMfg_network_back;

	[FixedAddressValueType]
	internal static int gNst_Sg_fsk_fm_dev;

	[FixedAddressValueType]
	internal static a.xu eu4_gwt_ul_abp_ch_list;

	[FixedAddressValueType]
	internal static a.xv LORA_PERF_RX2_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.xw Lora_lic_name_5021p;

	[FixedAddressValueType]
	internal static int gProtGwUlDr;

	[FixedAddressValueType]
	internal static int gFuotaCerti_NodeLevel;

	[FixedAddressValueType]
	internal static a.xx GW_ADJ_TESTING_COND;

	[FixedAddressValueType]
	internal static double gFotc_McFrq;

	[FixedAddressValueType]
	internal static int gNst_Sa_fsk_fm_dev_back;

	[FixedAddressValueType]
	internal static int gStop_resizing;

	[FixedAddressValueType]
	internal static a.xy LORA_PERF_RX1_TESTED_TARGET_PER;

	[FixedAddressValueType]
	internal static double gFotc_McDr_bk;

	[FixedAddressValueType]
	internal static a.xz LORA_PERF_MEASURED_POW_CH_MN;

	[FixedAddressValueType]
	internal static double gMfg_pow_dcri_back;

	/// <summary>
	/// gMfgFreq is a decimal and gMfg_freq is a double. Converting the decimal to double picks the
	/// nearest binary value, so two values that print the same can still differ in their last bits,
	/// and exact equality between the pair is not assured.
	/// </summary>
	[FixedAddressValueType]
	internal static decimal gMfgFreq;

	[FixedAddressValueType]
	internal static double KR_CERTI_RX12_TARGET_POW;

	[FixedAddressValueType]
	internal static int SK_CERTI_18_PACKET_NUM_BACKUP;

	[FixedAddressValueType]
	internal static int gProtEuiYes;

	[FixedAddressValueType]
	internal static a.ya LORA_CERT_TEST_DONE_FLAG;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_lic_us;

	[FixedAddressValueType]
	internal static int gGwFofsTestedPkt;

	[FixedAddressValueType]
	internal static bool gCK_GW_SENS_FREQ2;

	[FixedAddressValueType]
	internal static a.yb LORA_PERF_GW_TESTING_POW_START;

	[FixedAddressValueType]
	internal static decimal gProtBeaconFreq;

	/// <summary>
	/// This flag is held as a double. Values assigned directly compare exactly, but values reached
	/// by arithmetic may not: 0.1 + 0.2 == 0.3 is false in double.
	/// </summary>
	[FixedAddressValueType]
	internal static double gScrFlag;

	[FixedAddressValueType]
	internal static a.yc CERT_ALL_ITEM_CATEGORY;

	[FixedAddressValueType]
	internal static int gMfg_rx_g_warn_to_back;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_publ;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_rssi_e_graph;

	[FixedAddressValueType]
	internal static bool gToggleBlink;

	[FixedAddressValueType]
	internal static a.yd PERF_ITEM_TESTED_RX2_TIME_ED;

	[FixedAddressValueType]
	internal static a.ye LORA_PERF_PING_TESTING_TARGET_PER;

	[FixedAddressValueType]
	internal static bool Rwc2020ConStat;

	[FixedAddressValueType]
	internal static int gNst_Sg_rx_pol_back;

	[FixedAddressValueType]
	internal static int gProtBeaconDr;

	[FixedAddressValueType]
	internal static int gGwPERTestingPlSize;

	[FixedAddressValueType]
	internal static a.yf SK_ITEM_ESTI_TIME;

	[FixedAddressValueType]
	internal static a.yg region_freq_cw;

	[FixedAddressValueType]
	internal static int gCreatingGwtNrtReport;

	[FixedAddressValueType]
	internal static int IN_CERTI_RX12_PACKET_NUM;

	[FixedAddressValueType]
	internal static int gClaaGrpModeD;

	[FixedAddressValueType]
	internal static double KR_CERTI_RX12_TARGET_POW_BACKUP;

	[FixedAddressValueType]
	internal static a.yh US_DEFAULT_FREQ;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_mode;

	[FixedAddressValueType]
	internal static int gFotc_McGrp;

	[FixedAddressValueType]
	internal static int gKrCertiSelCnt;

	[FixedAddressValueType]
	internal static a.yi LORA_PERF_GW_TESTING_POW_STEP;

	[FixedAddressValueType]
	internal static a.yj DEFAULT_CH_MASK_VAL;

	[FixedAddressValueType]
	internal static a.yk PERF_ITEM_TESTED_TIME_GW;

	[FixedAddressValueType]
	internal static double gNst_Sg_tx_pow;

	[FixedAddressValueType]
	internal static a.yl PERF_TEST_IN_GWT_UL_DR_STR_V103;

	[FixedAddressValueType]
	internal static int gMfgNetwork;

	[FixedAddressValueType]
	internal static double gBconFreq_AU;

	[FixedAddressValueType]
	internal static int gAS_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static a.ym PERF_TEST_RU_GWT_UL_DR_STR;

	[FixedAddressValueType]
	internal static int g_face_image_cnt;

	[FixedAddressValueType]
	internal static decimal gProtPingTo;

	[FixedAddressValueType]
	internal static int gUpdata_rssi_per_graph;

	[FixedAddressValueType]
	internal static int gPerfPerDoneTime;

	[FixedAddressValueType]
	internal static int gResizingCertWin_flag;

	[FixedAddressValueType]
	internal static a.yn EU_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static int LORA_PERF_RX1_LAST_NUM_POW;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_region_us_915;

	[FixedAddressValueType]
	internal static decimal gProtGwSec;

	[FixedAddressValueType]
	internal static a.yo dut_cmd_name;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_KZ;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_remote_unlock;

	[FixedAddressValueType]
	internal static a.yp PERF_TEST_RESULT_RXC;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_payload;

	[FixedAddressValueType]
	internal static a.yq GW_ADJ_TESTING_VAL;

	[FixedAddressValueType]
	internal static int gGwtNrtUsSbIndex;

	[FixedAddressValueType]
	internal static int gEU8_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static int gNUM_AS_GW_CH_MASK;

	[FixedAddressValueType]
	internal static int gChinaOp;

	[FixedAddressValueType]
	internal static int gCurRfTestSel;

	[FixedAddressValueType]
	internal static int gGwTxpowTestingPkt;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_pow_all_max;

	[FixedAddressValueType]
	internal static a.yr gGwtNrtFreqDlDefault_EU4;

	[FixedAddressValueType]
	internal static int gInCerti_Sub_idx;

	[FixedAddressValueType]
	internal static int gGwTxpowTestedPkt;

	[FixedAddressValueType]
	internal static a.ys LORA_PERF_GW_NUM_PACKET_BACKUP;

	[FixedAddressValueType]
	internal static a.yt LORA_PERF_GW_MEASURED_SENS;

	[FixedAddressValueType]
	internal static int gTotalElpsTime;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_KR;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_ptype_prbs;

	[FixedAddressValueType]
	internal static a.yu ser_chmb_remote_buff;

	[FixedAddressValueType]
	internal static a.yv PERF_ITEM_TESTED_POW_TIME_ED;

	[FixedAddressValueType]
	internal static a.yw PERF_TEST_ITEM_OLD;

	[FixedAddressValueType]
	internal static decimal gProtRfSysclkOff;

	[FixedAddressValueType]
	internal static int gDutCmdEolType;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_link_ptype_1010_1010;

	[FixedAddressValueType]
	internal static int gCfgDlDwell;

	[FixedAddressValueType]
	internal static int gLinkDutTypeIdx;

	[FixedAddressValueType]
	internal static ushort gChMask_US_0;

	[FixedAddressValueType]
	internal static double gPingFreq_AU;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_bw;

	[FixedAddressValueType]
	internal static decimal gMfgFport;

	[FixedAddressValueType]
	internal unsafe static sbyte* conf_conf_rf_ch_grp_a;

	[FixedAddressValueType]
	internal static int gRxpkCnt;

	[FixedAddressValueType]
	internal static int gEU4_MIN_CH_MASK;

	[FixedAddressValueType]
	internal static a.yx CERTI_SK_TEST_ITEM_SHORT_STR;

	[FixedAddressValueType]
	internal static int gMfg_cr_back;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_POW_CRI_MAX_BACKUP;

	[FixedAddressValueType]
	internal static int gCfgUlDwell;

	[FixedAddressValueType]
	internal static a.yy ALL_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static a.yz gGwtNrtRxFreq;

	[FixedAddressValueType]
	internal static double gPingFreq_KZ;

	[FixedAddressValueType]
	internal static int gAtest_flag;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_edt_cert_item_tm_act;

	[FixedAddressValueType]
	internal static a.zb LORA_PERF_PING_POW_START_BACKUP;

	[FixedAddressValueType]
	internal static a.zc PERF_TEST_ITEM_TITLE_IN_SIMPLE;

	[FixedAddressValueType]
	internal static double gMfg_freq;

	[FixedAddressValueType]
	internal static int gMfgAdrFlag;

	[FixedAddressValueType]
	internal static a.zd LORA_PERF_PING_SENS_CRITERIA_BACKUP;

	[FixedAddressValueType]
	internal static a.ze PERF_TEST_CN_GWT_UL_RX2_DR_STR;

	[FixedAddressValueType]
	internal static a.zf LORA_PERF_RXC_MEASURED_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.zg LORA_PERF_RX1_NUM_POW_BACKUP;

	[FixedAddressValueType]
	internal static int gDemoUnit;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_class_c;

	[FixedAddressValueType]
	internal static int gGwCwTestingPlSize;

	[FixedAddressValueType]
	internal static a.zh CERTI_KR_TEST_PURPOSE;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_period_ul_uncfm;

	[FixedAddressValueType]
	internal static decimal gMfgFcnt;

	[FixedAddressValueType]
	internal static decimal gMfgPacketNum;

	[FixedAddressValueType]
	internal static a.zi LORA_PERF_PING_TESTED_NUM_POW;

	[FixedAddressValueType]
	internal static int gFuotaCertElapsedTime;

	/// <summary>
	/// System.Drawing.Point is a struct, so this field holds X and Y directly and starts at (0, 0).
	/// Assigning myPanelMouseDownLocation.X changes the field in place, while changing X on a local
	/// copy read from it does not.
	/// </summary>
	[FixedAddressValueType]
	internal static Point myPanelMouseDownLocation;

	[FixedAddressValueType]
	internal static double gNst_Sg_ploss;

	[FixedAddressValueType]
	internal static decimal gProtGwCnt;

	[FixedAddressValueType]
	internal static double gPingFreq_EU4;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_nst_mfg_sf;

	[FixedAddressValueType]
	internal static double IN_CERTI_RX12_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static double gPingFreq_IN;

	[FixedAddressValueType]
	internal static a.zj LORA_PERF_TESTING_POW_CH_CRI_MIN;

	[FixedAddressValueType]
	internal static int gNst_Sa_cr;

	[FixedAddressValueType]
	internal static int gFotc_FrgAlg_bk;

	[FixedAddressValueType]
	internal static int gFotc_FrgSs_bk;

	[FixedAddressValueType]
	internal static int gFuotaCertiTestingCnt;

	[FixedAddressValueType]
	internal static bool gCK_GW_SENS_FREQ1;

	[FixedAddressValueType]
	internal static a.zk LORA_PERF_ED_RX2_MEASURING_PER_VAL;

	[FixedAddressValueType]
	internal static int gLORA_PERF_MEASURING_PER_IDX;

	[FixedAddressValueType]
	internal static a.zl CK_EU_CERTI_TESTING_ITEMS;

	[FixedAddressValueType]
	internal static int gClaaGrpModeE;

	[FixedAddressValueType]
	internal static a.zm CW_INF_FREQ_CHECKED;

	[FixedAddressValueType]
	internal static int gCurrItemTimeEn;

	[FixedAddressValueType]
	internal static a.zn CW_INF_TESTING_VAL;

	[FixedAddressValueType]
	internal static decimal gProtRfChMask4;

	[FixedAddressValueType]
	internal static a.zo KR_CERT_ITEM_SUB_IDX;

	[FixedAddressValueType]
	internal static a.zp CERTI_US_TEST_ITEM_SHORT_STR;

	[FixedAddressValueType]
	internal static int gUpdata_cw_inf_graph;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_read_lic_edt;

	[FixedAddressValueType]
	internal static a.zq GW_PER_TESTING_VAL;

	[FixedAddressValueType]
	internal static int gResizeRefW;

	[FixedAddressValueType]
	internal static int gChmbRmtProcFlag;

	[FixedAddressValueType]
	internal static a.zs PERF_TEST_ITEM_TITLE_RX1_BACK;

	[FixedAddressValueType]
	internal static decimal gProtRfChMask1;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_prot_priv;

	[FixedAddressValueType]
	internal static float gSnrMaxLin;

	[FixedAddressValueType]
	internal static int gProtDlSlot;

	[FixedAddressValueType]
	internal static int gEuCertiTestingCnt;

	[FixedAddressValueType]
	internal static a.zu FUOTA_CERTI_SUB_ITEMS_NUM;

	[FixedAddressValueType]
	internal static a.zv ALL_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static a.zw LORA_PERF_ED_RX1_MEASURING_PER_VAL;

	[FixedAddressValueType]
	internal static a.zx LORA_PERF_TESTING_POW_CH_CRI_MAX;

	[FixedAddressValueType]
	internal static int gIntNetIDChnaging_Flag;

	[FixedAddressValueType]
	internal static bool CERTI_FUOTA_02_03_CK;

	[FixedAddressValueType]
	internal static a.zy kz_gwt_ul_abp_ch_list;

	[FixedAddressValueType]
	internal static int gGwAdjTestedPlSize;

	[FixedAddressValueType]
	internal static a.zz KR_ITEM_TESTED_TIME;

	[FixedAddressValueType]
	internal static a.aad eu8_gwt_ul_abp_ch_list;

	[FixedAddressValueType]
	internal static int gMfgPlType;

	[FixedAddressValueType]
	internal static a.aae CERTI_EU_TEST_RESULT;

	/// <summary>
	/// gCnChPlan and gProtCnChPlan have nearly the same name, but this class does not tie them
	/// together. They can hold different values, and code has to choose which one it means.
	/// </summary>
	[FixedAddressValueType]
	internal static int gCnChPlan;

	[FixedAddressValueType]
	internal static a.aaf CW_INF_COND_TESTING_STR;

	[FixedAddressValueType]
	internal static int gNum_cw_inf_fofs;

	[FixedAddressValueType]
	internal static a.aag LORA_PERF_RX1_MEASURED_PER;

	[FixedAddressValueType]
	internal static int gNst_Sg_rx_g;

	[FixedAddressValueType]
	internal static a.aai LORA_PERF_RX1_NUM_PACKET_BACKUP;

	[FixedAddressValueType]
	internal static a.aaj SK_ITEM_TEST_TIME;

	[FixedAddressValueType]
	internal static int gDisplaying_perf_flag;

	[FixedAddressValueType]
	internal static int gNst_Sg_network_back;

	[FixedAddressValueType]
	internal static a.aak LORA_PERF_RX1_TESTED_POW_START;

	[FixedAddressValueType]
	internal static int gFotr_McDr;

	[FixedAddressValueType]
	internal static a.aal CERTI_EU_TEST_ITEM_SHORT_STR;

	[FixedAddressValueType]
	internal static int gUplinkDrIdx_EU8;

	[FixedAddressValueType]
	internal static decimal gMfgPowDCri;

	[FixedAddressValueType]
	internal static int gJumpedFromUsCerti;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_tx_run;

	[FixedAddressValueType]
	internal static a.aam GW_FOFS_TESTED_VAL;

	[FixedAddressValueType]
	internal static decimal gProtRxDly;

	[FixedAddressValueType]
	internal static int gUpdatePerfTestResultFlag;

	[FixedAddressValueType]
	internal static int gLbtTimeElapsed;

	[FixedAddressValueType]
	internal static a.aan PERF_TEST_KR_EDT_DL_DR_STR;

	[FixedAddressValueType]
	internal static decimal gMfgTxIntv;

	[FixedAddressValueType]
	internal static int gCN_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static int gEU8_CH_MASK_ABP;

	[FixedAddressValueType]
	internal static int gUpdata_sens_graph;

	[FixedAddressValueType]
	internal static double SK_CERTI_17_TARGET_PER_BACKUP;

	[FixedAddressValueType]
	internal static a.aao LORA_PERF_ED_RXC_MEASURING_PER_VAL;

	[FixedAddressValueType]
	internal static a.aap LORA_PERF_PING_TESTING_SENS_CRITERIA;

	[FixedAddressValueType]
	internal static int gNUM_RU_GW_CH_MASK;

	[FixedAddressValueType]
	internal static int gNst_Sg_fsk_swd_sz;

	[FixedAddressValueType]
	internal static a.aaq remote_buff;

	[FixedAddressValueType]
	internal static a.aar LORA_PERF_RX2_TESTING_NUM_POW;

	[FixedAddressValueType]
	internal static decimal gMfgto;

	[FixedAddressValueType]
	internal static int gPerfDutTypeIdx;

	[FixedAddressValueType]
	internal static a.aas LORA_CFG_RX2_TESTED_FREQ;

	[FixedAddressValueType]
	internal static int gEU4_MAX_CH_MASK;

	[FixedAddressValueType]
	internal static a.aat PERF_TEST_CN_EDT_DL_DR_STR;

	[FixedAddressValueType]
	internal static int gKoreaOp;

	[FixedAddressValueType]
	internal static int gNst_Sa_sf_back;

	[FixedAddressValueType]
	internal static decimal gProtRfFreqOff;

	[FixedAddressValueType]
	internal static a.aau PERF_ITEM_TEST_PING_TIME_ED;

	[FixedAddressValueType]
	internal static float gGwTxpowTestedPstart;

	[FixedAddressValueType]
	internal static a.aav PERF_ED_FREQ_PF;

	[FixedAddressValueType]
	internal static double LORA_PERF_GW_MEASURED_POW_AV;

	[FixedAddressValueType]
	internal static a.aaw LORA_PERF_RX2_MEASURED_SENS;

	[FixedAddressValueType]
	internal static int gProtOp;

	[FixedAddressValueType]
	internal static a.aax CW_INF_TESTED_VAL;

	[FixedAddressValueType]
	internal static a.aay CK_US_CERTI_TESTING_ITEMS;

	[FixedAddressValueType]
	internal static int gMfgElapsedTime;

	[FixedAddressValueType]
	internal static int gNst_Sa_pl_sz;

	[FixedAddressValueType]
	internal static int gNst_Sg_tx_pol;

	[FixedAddressValueType]
	internal static int gMfgMacOn;

	[FixedAddressValueType]
	internal static int gClaaMode;

	[FixedAddressValueType]
	internal static int gUpdating_gwt_nrt_snr_graph;

	[FixedAddressValueType]
	internal unsafe static sbyte* lora_conf_nst_mfg_sf;

	[FixedAddressValueType]
	internal static a.aaz SK_CERTI_17_TARGET_POW_BACKUP;

	[FixedAddressValueType]
	internal static int gMfg_pkt_num_back;

	[FixedAddressValueType]
	internal static int gMfgSigMode;

	[FixedAddressValueType]
	internal static a.aba SENS_SF_CHECKED;

	[FixedAddressValueType]
	internal static int gPerfLbtElapsedTime;

	[FixedAddressValueType]
	internal static int gNst_Sa_bw_back;

	[FixedAddressValueType]
	internal static a.abb LORA_PERF_RXC_TESTED_POW_STEP;

	[FixedAddressValueType]
	internal static a.abc GW_SENS_TESTED_VAL;

	[FixedAddressValueType]
	internal static int gProtMacRspSlot;

	[FixedAddressValueType]
	internal static decimal gMfgPahtloss;

	[FixedAddressValueType]
	internal static a.abd gCkDontDrawPerRx2Rest;

	[FixedAddressValueType]
	internal static ushort gChMask_CN_0;

	[FixedAddressValueType]
	internal static decimal gProtGwUlPlSize;

	[FixedAddressValueType]
	internal static int gMfgResizing_Flag;

	[FixedAddressValueType]
	internal static int gMfgTxPol;

	[FixedAddressValueType]
	internal static int gProtChGroup;

	[FixedAddressValueType]
	internal static int gSaving_file_flag;

	[FixedAddressValueType]
	internal static decimal gProtGwMonth;

	[FixedAddressValueType]
	internal static decimal gProtGwUlFport;

	[FixedAddressValueType]
	internal static int gMfgDutType;

	[FixedAddressValueType]
	internal static a.abj mod_table;

	[FixedAddressValueType]
	internal static double gqh;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType gqi;

	[FixedAddressValueType]
	internal static double gqk;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType gql;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType gqn;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe gqp;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe gqt;

	/// <summary>
	/// In base64, each 3 input bytes become 4 output symbols, so 10 bytes encode to 4 * ceil(10 /
	/// 3) = 16 characters including padding. The fixed address lets native code index the table
	/// through a pointer.
	/// </summary>
	[FixedAddressValueType]
	internal static a.abn base64_encoding_table;

	[FixedAddressValueType]
	internal static vc_attributes.AccessType gqv;

	[FixedAddressValueType]
	internal static vc_attributes.YesNoMaybe gqw;

	/// <summary>
	/// A decoding table maps each symbol back to its 6-bit value, and 4 symbols decode to 3 bytes.
	/// So 16 characters ending in two '=' pad characters yield 12 - 2 = 10 bytes, which mirrors the
	/// encoding example above.
	/// </summary>
	[FixedAddressValueType]
	internal static a.abx base64_decoding_table;

	[FixedAddressValueType]
	internal static int gra;

	/// <summary>
	/// Releases the C runtime's internal lock number _File, which this thread must have taken with
	/// _lock below. The reliability contract lets this call run inside a constrained execution
	/// region, such as a finally block that has to release the lock even on thread abort or low
	/// memory. SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on each call.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_unlock")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _unlock(int _File);

	/// <summary>
	/// Takes the C runtime lock for index _File and blocks until it is free. Every call needs a
	/// matching _unlock with the same index on the same thread; otherwise any other thread asking
	/// for that index waits forever. Taking two such locks in different orders on two threads can
	/// deadlock.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_lock")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern void _lock(int _File);

	/// <summary>
	/// Drops a reference to a context from CreateActCtxW. The usual order is CreateActCtxW,
	/// ActivateActCtx, DeactivateActCtx, then this call. Kernel imports use StdCall, where the
	/// callee pops the arguments, and runtime imports use Cdecl, where the caller does; a mismatch
	/// corrupts the stack on 32-bit builds.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ReleaseActCtx", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ReleaseActCtx(void* p0);

	/// <summary>
	/// p0 is the flags word (0 for a normal deactivation) and p1 is the cookie that ActivateActCtx
	/// wrote. Activations nest per thread, so deactivating the first of two before the second is an
	/// error. Returns nonzero on success, and the reason for a failure is then readable through
	/// Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DeactivateActCtx", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int DeactivateActCtx(uint p0, uint p1);

	/// <summary>
	/// Returns the clock ticks elapsed since the process started, as an int (clock_t). Dividing by
	/// CLOCKS_PER_SEC, which is 1000 in this runtime, gives seconds, so 2500 means 2.5 s, and -1
	/// means the time is not available. C runtime functions report errors through errno, so the
	/// saved last-error value says nothing useful after them.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "clock", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int clock();

	/// <summary>
	/// Pushes the context p0 onto this thread's activation stack and writes a cookie to p1. That
	/// cookie is the only way to undo this activation with DeactivateActCtx, so it must be kept
	/// until then. Returns zero on failure.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ActivateActCtx", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ActivateActCtx(void* p0, uint* p1);

	/// <summary>
	/// Builds an activation context from the tagACTCTXW description at p0, whose size member must
	/// be set to the structure's size. On failure it returns INVALID_HANDLE_VALUE, the all-ones
	/// pointer, not null, so a null check alone misses the error.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateActCtxW", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* CreateActCtxW(tagACTCTXW* p0);

	/// <summary>
	/// Looks up an already-loaded module by the wide-character name p0; a null p0 returns the
	/// handle of the executable that started the process. This call does not add a reference, so
	/// the handle must not be freed. A null result means no module by that name is loaded.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetModuleHandleW", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern HINSTANCE__* GetModuleHandleW(char* p0);

	/// <summary>
	/// Bound through a C++ decorated symbol rather than a plain export name, so the managed
	/// signature must match that symbol exactly. This overload passes a message and an inner
	/// exception; the next one passes only the message, and the two share one managed name, told
	/// apart by argument count.
	/// </summary>
	[DllImport("msvcm90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?ThrowModuleLoadException@<CrtImplementationDetails>@@YAXP$AAVString@System@@P$AAVException@3@@Z", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0, Exception p1);

	/// <summary>
	/// Same managed name as the overload above, with a single string argument that matches its own
	/// decorated symbol.
	/// </summary>
	[DllImport("msvcm90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?ThrowModuleLoadException@<CrtImplementationDetails>@@YAXP$AAVString@System@@@Z", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0);

	/// <summary>
	/// Takes and returns nothing, so any problem it finds can only surface as an exception or as
	/// the end of the process; the caller has no return value to check.
	/// </summary>
	[DllImport("msvcm90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?DoDllLanguageSupportValidation@<CrtImplementationDetails>@@YAXXZ", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DoDllLanguageSupportValidation();

	/// <summary>
	/// Takes two Exception objects. The managed declaration names them only p0 and p1, so callers
	/// must pass them in the order the native function expects.
	/// </summary>
	[DllImport("msvcm90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?ThrowNestedModuleLoadException@<CrtImplementationDetails>@@YAXP$AAVException@System@@0@Z", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

	/// <summary>
	/// Hands a managed EventHandler to the native side. If the native side keeps the handler and
	/// invokes it later, the delegate must stay reachable from managed code until then, or the
	/// garbage collector may reclaim it.
	/// </summary>
	[DllImport("msvcm90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?RegisterModuleUninitializer@<CrtImplementationDetails>@@YAXP$AAVEventHandler@System@@@Z", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RegisterModuleUninitializer(EventHandler p0);

	/// <summary>
	/// Mixes the pointer p0 with a per-process secret, so a stored function pointer cannot be used
	/// directly. The result is meaningful only to _decode_pointer in the same process.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encode_pointer", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encode_pointer(void* p0);

	/// <summary>
	/// Reverses _encode_pointer: decode(encode(p)) gives back p. Decoding a value that was never
	/// encoded yields an unrelated address, so every write to a stored pointer must encode it the
	/// same way.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_decode_pointer", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _decode_pointer(void* p0);

	/// <summary>
	/// Returns the encoded form of null, which in general is not zero. A stored encoded pointer
	/// should be compared with this value, not with null, to test whether it is empty.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encoded_null", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encoded_null();

	/// <summary>
	/// Returns an address derived from the object pointer p0 using the displacement data in the PMD
	/// structure at p1. The result is a separate pointer and may differ from p0.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__AdjustPointer", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* __AdjustPointer(void* p0, PMD* p1);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_inconsistency@@YAXXZ", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _inconsistency();

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_IsExceptionObjectToBeDestroyed", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int _IsExceptionObjectToBeDestroyed(void* p0);

	/// <summary>
	/// The C++ terminate function: it ends the program through the installed terminate handler and
	/// does not return, so no code after a call to it runs.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?terminate@@YAXXZ", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// Checks whether p1 bytes starting at p0 can be read and returns nonzero if so; the result is
	/// an int used as a C-style true or false.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_ValidateRead@@YAHPBXI@Z", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int _ValidateRead(void* p0, uint p1);

	/// <summary>
	/// Returns this thread's C runtime data block. The runtime owns the pointer, so it must not be
	/// freed, and it belongs only to the thread that obtained it.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_getptd", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern _tiddata* _getptd();

	/// <summary>
	/// Takes caller-supplied FrameInfo storage at p0 together with p1 and returns a FrameInfo
	/// pointer. By name it pairs with _FindAndUnlinkFrame below, which takes the same structure, so
	/// that storage has to stay in place until the matching call.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_CreateFrameInfo", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern FrameInfo* _CreateFrameInfo(FrameInfo* p0, void* p1);

	/// <summary>
	/// Compares two NUL-terminated byte strings, byte by byte as unsigned values, and returns a
	/// negative, zero or positive int. Only the sign is defined, so test for &lt; 0, == 0 or &gt;
	/// 0, never == -1 or == 1. Both pointers must be non-null.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcmp", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int strcmp(sbyte* p0, sbyte* p1);

	/// <summary>
	/// The write counterpart of _ValidateRead: returns nonzero when p1 bytes at p0 can be written.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_ValidateWrite@@YAHPAXI@Z", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int _ValidateWrite(void* p0, uint p1);

	/// <summary>
	/// Takes the FrameInfo pointer that _CreateFrameInfo set up and returns nothing, so there is no
	/// result to check.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_FindAndUnlinkFrame", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void _FindAndUnlinkFrame(FrameInfo* p0);

	/// <summary>
	/// Copies p2 bytes from p1 to p0 and returns p0. Unlike memcpy, it gives the right result when
	/// the two ranges overlap: memmove(buf, buf + 1, 9) shifts a 10-byte buffer left by one byte.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memmove(void* p0, void* p1, uint p2);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Calls C++ operator delete on p0. Memory from malloc must go to free instead, and memory from
	/// new must come here; mixing the pairs is undefined behavior. A null p0 does nothing.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??3@YAXPAX@Z", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* p0);

	/// <summary>
	/// p1 is the size of the destination in bytes, including room for the terminator. With p1 = 8,
	/// a 7-character source plus its NUL fits, but an 8-character source does not. In that case the
	/// destination's first byte is set to 0 and the invalid-parameter handler runs, which by
	/// default ends the process. Returns 0 on success.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcpy_s", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

	/// <summary>
	/// Turns the decorated C++ symbol at p1 into readable text at p0, writing at most p2
	/// characters. p3 holds flags that leave parts of the output out.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__unDNameHelper", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* __unDNameHelper(sbyte* p0, sbyte* p1, int p2, ushort p3);

	/// <summary>
	/// Counts the bytes up to the first NUL, not including it, so "abc" gives 3 while its buffer
	/// needs 4. The count never stops early, so a string with no terminator makes it read past the
	/// buffer.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strlen", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint strlen(sbyte* p0);

	/// <summary>
	/// Allocates p0 bytes of uninitialized native memory and returns null when it cannot. The
	/// garbage collector does not track this memory, so each block needs exactly one matching free.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* malloc(uint p0);

	/// <summary>
	/// Releases a block from malloc. Passing null does nothing; freeing the same non-null pointer
	/// twice corrupts the heap, as does freeing memory that did not come from malloc.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void free(void* p0);

	/// <summary>
	/// Reports an invalid-parameter failure to the system's error reporting and ends the process.
	/// The arguments are the expression, function and file as wide strings, followed by a line
	/// number and a reserved value; they may be null and zero.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invoke_watson", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void _invoke_watson(char* p0, char* p1, char* p2, uint p3, uint p4);

	/// <summary>
	/// Closes an event from WSACreateEvent and returns nonzero on success. The event must no longer
	/// be referenced by a pending overlapped operation or an ongoing wait.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WSACloseEvent", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int WSACloseEvent(void* p0);

	/// <summary>
	/// Bound by ordinal rather than by export name, so the managed name is the only label for this
	/// entry, as with the other ordinal imports below. It turns the IPv4 address, passed by value,
	/// into four dot-separated decimal fields in a buffer owned by Winsock. The next call on the
	/// same thread overwrites that buffer, so the text must be copied first.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#12", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* inet_ntoa(in_addr p0);

	/// <summary>
	/// p0 is the requested version word, with the major version in the low byte and the minor in
	/// the high byte, so 0x0202 asks for 2.2; p1 receives details of the implementation. Returns 0,
	/// or the error code itself rather than through WSAGetLastError. It must run before any other
	/// Winsock call, and each success needs one WSACleanup.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#115", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int WSAStartup(ushort p0, WSAData* p1);

	/// <summary>
	/// Parses dotted IPv4 text into a 32-bit address in network byte order. Invalid text returns
	/// INADDR_NONE, 0xFFFFFFFF, which is also the value of the all-ones broadcast address, so that
	/// one input cannot be told apart from an error. inet_pton below reports success separately.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#11", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint inet_addr(sbyte* p0);

	/// <summary>
	/// Returns the error code of the last failed Winsock call on this thread. It should be read
	/// right after the failing call, before other calls can replace the value.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#111", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int WSAGetLastError();

	/// <summary>
	/// Converts a 16-bit value from host to network byte order. On a little-endian host, port 8080
	/// (0x1F90) becomes 0x901F, which reads as 36895 if printed. On a big-endian host the value is
	/// returned unchanged.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#9", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ushort htons(ushort p0);

	/// <summary>
	/// Undoes one successful WSAStartup. When the count reaches zero, outstanding Winsock
	/// operations in the process are cancelled. Returns 0, or SOCKET_ERROR (-1).
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#116", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int WSACleanup();

	/// <summary>
	/// Associates socket p0 with the local address at p1, whose length in bytes is p2 (16 for an
	/// IPv4 sockaddr_in). The port inside must already be in network byte order. Returns 0, or
	/// SOCKET_ERROR (-1) with the reason from WSAGetLastError, for example when the port is already
	/// in use.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#2", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int bind(uint p0, sockaddr* p1, int p2);

	/// <summary>
	/// For socket p0 and the overlapped structure p1 from an earlier call, writes the bytes
	/// transferred to p2 and the flags to p4. With p3 nonzero it waits until the operation
	/// finishes; with zero it returns at once with an "incomplete" error if the operation is still
	/// pending. Returns nonzero on success.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WSAGetOverlappedResult", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int WSAGetOverlappedResult(uint p0, _OVERLAPPED* p1, uint* p2, int p3, uint* p4);

	/// <summary>
	/// Creates a manual-reset event that starts unsignaled and returns null (WSA_INVALID_EVENT) on
	/// failure. Because it is manual-reset, it stays signaled until it is reset, so waits on it
	/// keep returning immediately until then.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WSACreateEvent", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* WSACreateEvent();

	/// <summary>
	/// Resolves the host name at p0 and returns a pointer to a hostent owned by Winsock, one per
	/// thread, which the next such call overwrites. Null means failure, with the reason from
	/// WSAGetLastError. The address entries in the hostent are in network byte order.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#52", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern hostent* gethostbyname(sbyte* p0);

	/// <summary>
	/// Parses the text at p1 for address family p0 (2 for IPv4, 23 for IPv6) into binary at p2,
	/// which must hold 4 or 16 bytes. Returns 1 on success, 0 when the text is not a valid address,
	/// and -1 on other errors.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "inet_pton", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int inet_pton(int p0, sbyte* p1, void* p2);

	/// <summary>
	/// Creates a socket from family p0, type p1 and protocol p2; p3 may be null, p4 is the group
	/// (0), and p5 holds flags. The overlapped flag 0x01 is needed for sockets used with
	/// WSAGetOverlappedResult. Failure returns INVALID_SOCKET, all bits set (4294967295 as a uint),
	/// not 0.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WSASocketA", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint WSASocketA(int p0, int p1, int p2, _WSAPROTOCOL_INFOA* p3, uint p4, uint p5);

	/// <summary>
	/// Waits on the first p0 events of the array at p1, at most 64. p2 nonzero waits for all of
	/// them and zero for any one; p3 is a timeout in milliseconds; p4 allows alertable waits. A
	/// return of 0 + i names signaled event i, 258 means the timeout passed, and 0xFFFFFFFF means
	/// failure.
	/// </summary>
	[DllImport("WS2_32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WSAWaitForMultipleEvents", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint WSAWaitForMultipleEvents(uint p0, void** p1, int p2, uint p3, int p4);

	/// <summary>
	/// Absolute value of a double: fabs(-0.0) is 0.0 and NaN stays NaN, the same results Math.Abs
	/// gives.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fabs", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern double fabs(double p0);

	/// <summary>
	/// Releases a kernel handle and returns nonzero on success. Each handle is closed once; after
	/// the call its value must not be used, because the system can hand the same value to a new
	/// object.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CloseHandle", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int CloseHandle(void* p0);

	/// <summary>
	/// The ANSI form of GetModuleHandleW: the name at p0 is a byte string in the system code page.
	/// Its result fits the p0 argument of LoadImageA below.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetModuleHandleA", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern HINSTANCE__* GetModuleHandleA(sbyte* p0);

	/// <summary>
	/// Managed name write, native _write. Writes p2 bytes from p1 to descriptor p0 and returns the
	/// count written, or -1 on error; a count below p2 means only part of the data was written.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_write", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int write(int p0, void* p1, uint p2);

	/// <summary>
	/// Base-10 logarithm: log10(1000) is 3, and 10 * log10(2) is about 3.0103, the form used to
	/// express a power ratio in decibels. Zero gives negative infinity and a negative argument
	/// gives NaN.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "log10", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern double log10(double p0);

	/// <summary>
	/// Frees a GDI object, such as a bitmap loaded through LoadImageA. It fails and returns zero
	/// while the object is still selected into a device context, and the handle is invalid after a
	/// successful call.
	/// </summary>
	[DllImport("GDI32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DeleteObject", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int DeleteObject(void* p0);

	/// <summary>
	/// Fills p2 bytes at p0 with the low byte of p1, so a fill value of 0x1FF writes 0xFF into each
	/// byte. Returns p0.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memset", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memset(void* p0, int p1, uint p2);

	/// <summary>
	/// p0 is the security attributes (null for the defaults), p1 nonzero asks for manual reset, p2
	/// nonzero starts the event signaled, and p3 is an optional name. Returns null on failure. If
	/// an event with that name already exists, that event is returned; either way the handle is
	/// closed with CloseHandle.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateEventA", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);

	/// <summary>
	/// Returns the milliseconds since the system started as a uint, which wraps after 2^32 ms,
	/// about 49.7 days. Unsigned subtraction still gives the right elapsed time across one wrap: a
	/// start of 4294967000 and a later reading of 200 give 200 - 4294967000 = 496.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetTickCount", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetTickCount();

	/// <summary>
	/// pow(10, 3 / 10.0) is about 1.995, the inverse of the decibel form shown at log10. A negative
	/// base with a non-integer exponent gives NaN.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "pow", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern double pow(double p0, double p1);

	/// <summary>
	/// Fills the _stat64i32 at p1 for descriptor p0, with 64-bit times and a 32-bit size, so a file
	/// of 2 GB or more does not fit the size field. Returns 0 on success and -1 on error.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_fstat64i32", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int _fstat64i32(int p0, _stat64i32* p1);

	/// <summary>
	/// Managed name close, native _close. Releases descriptor p0 and returns 0 or -1. A later open
	/// can reuse the same number, so the old value must not be used after this call.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_close", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int close(int p0);

	/// <summary>
	/// Managed name read, native _read. Reads up to p2 bytes into p1 and returns the count read, 0
	/// at end of file, or -1 on error. In text mode, line endings are translated, so the count can
	/// be smaller than the bytes on disk.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_read", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int read(int p0, void* p1, uint p2);

	/// <summary>
	/// Loads an icon, cursor or bitmap. p0 is the module (null for a standalone file when the
	/// load-from-file flag is set), p1 the name, p2 the image type, p3 and p4 the size (0 means the
	/// image's own size unless default size is requested), and p5 the flags. Returns null on
	/// failure; a bitmap loaded here is freed with DeleteObject.
	/// </summary>
	[DllImport("USER32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "LoadImageA", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* LoadImageA(HINSTANCE__* p0, sbyte* p1, uint p2, int p3, int p4, uint p5);

	/// <summary>
	/// Copies p2 bytes from p1 to p0 and returns p0. The two ranges must not overlap; memmove above
	/// handles overlapping ranges.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcpy", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memcpy(void* p0, void* p1, uint p2);

	/// <summary>
	/// Splits the path at p0 into drive, directory, file name and extension, each followed by its
	/// buffer size. C:\dir\file.txt gives "C:", "\dir\", "file" and ".txt". A part that is not
	/// wanted is passed as null with size 0. Returns 0 on success, or an error code when a buffer
	/// is too small.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_splitpath_s", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int _splitpath_s(sbyte* p0, sbyte* p1, uint p2, sbyte* p3, uint p4, sbyte* p5, uint p6, sbyte* p7, uint p8);

	/// <summary>
	/// Appends the string at p2 to the one at p0, where p1 is the full size of p0. With p1 = 10
	/// holding "abc", appending "def" gives "abcdef", which needs 7 bytes and fits. Appending
	/// "defghij" needs 3 + 7 + 1 = 11 bytes, so it fails, the destination is reset to empty, and
	/// the invalid-parameter handler runs.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcat_s", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int strcat_s(sbyte* p0, uint p1, sbyte* p2);

	/// <summary>
	/// For the root path at p0, which ends in a backslash (drive letter, colon, backslash), writes
	/// the volume label to p1 (p2 bytes), the serial number to p3, the longest component length to
	/// p4, the file system flags to p5, and the file system name to p6 (p7 bytes). Any output
	/// pointer may be null. Returns nonzero on success.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetVolumeInformationA", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetVolumeInformationA(sbyte* p0, sbyte* p1, uint p2, uint* p3, uint* p4, uint* p5, sbyte* p6, uint p7);

	/// <summary>
	/// Writes the Windows directory path into p0, a buffer of size p1, and returns its length
	/// without the terminator. If p1 is too small, it writes nothing and returns the size needed
	/// including the terminator, and 0 means failure. A result of p1 or more therefore calls for a
	/// larger buffer.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetWindowsDirectoryA", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint GetWindowsDirectoryA(sbyte* p0, uint p1);
}
