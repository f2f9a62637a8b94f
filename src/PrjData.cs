/*
 * Holds project-wide settings as static fields: working paths, project, DUT and ini file names,
 * begin and finish stamps and elapsed times for each test group, and a version label for each
 * group. Every member is static, so the values last for the whole process and all callers see the
 * same ones. Nothing is computed here, and the empty constructor leaves every field as it is.
 */
using System.Drawing;
using System.Windows.Forms;

internal class PrjData
{
    // Fields
    public static int num_dut;
    /// <summary>
    /// region and Region are two separate fields, since C# names are case-sensitive; both start at
    /// 0, though only Region has an initializer.
    /// </summary>
    public static int region;
    public static int NumTestedItem;
    public static int Region=0;

    // Methods
    public PrjData()
    {
    }

    /// <summary>
    /// Paths start as empty strings, while project, DUT and ini file names start as the text NONE.
    /// </summary>
    public static string MotherPath = "";
    public static string PrjPath = "";
    public static string PrjName = "NONE";
    public static string DutPath = "";
    public static string DutName = "NONE";
    public static string PrjIniName = "NONE";
    public static string DutIniName = "NONE";
    public static string DutParmIniName = "NONE";
    public static string mfgParmIniName = "NONE";
    /// <summary>
    /// Begin and finish fields come in pairs, one pair per test group, and all start empty.
    /// </summary>
    public static string EuTestBeginDate = "";
    public static string EuTestFinishDate = "";
    public static string UsTestBeginDate = "";
    public static string UsTestFinishDate = "";
    public static string AsTestBeginDate = "";
    public static string AsTestFinishDate = "";
    public static string KrTestBeginDate = "";
    public static string KrTestFinishDate = "";
    public static string SkTestBeginDate = "";
    public static string SkTestFinishDate = "";
    public static string AllTestBeginDate = "";
    public static string AllTestFinishDate = "";
    public static string TtTestBeginDate = "";
    public static string TtTestFinishDate = "";
    public static string InTestBeginDate = "";
    public static string InTestFinishDate = "";
    public static string FotcTestBeginDate = "";
    public static string FotcTestFinishDate = "";
    public static string FotrTestBeginDate = "";
    public static string FotrTestFinishDate = "";
    public static string RfTestBeginDate = "";
    public static string RfTestFinishDate = "";
    public static string PerfTestBeginDate = "";
    public static string PerfTestFinishDate = "";
    public static string PerfLbtBeginDate = "";
    public static string PerfLbtFinishDate = "";
    public static string PerfNonRegBeginDate = "";
    public static string PerfNonRegFinishDate = "";
    public static string MfgTestBeginDate = "";
    public static string MfgTestFinishDate = "";
    public static string RfCertiTestBeginDate = "";
    public static string RfCertiTestFinishDate = "";
    /// <summary>
    /// Elapsed times are kept as text in the 00:00:00 form, not as numeric durations.
    /// </summary>
    public static string EuElapsedTime = "00:00:00";
    public static string InElapsedTime = "00:00:00";
    public static string UsElapsedTime = "00:00:00";
    public static string AsElapsedTime = "00:00:00";
    public static string KrElapsedTime = "00:00:00";
    public static string SkElapsedTime = "00:00:00";
    public static string FotcElapsedTime = "00:00:00";
    public static string FotrElapsedTime = "00:00:00";
    public static string AllElapsedTime = "00:00:00";
    public static string RfElapsedTime = "00:00:00";
    public static string MfgElapsedTime = "00:00:00";
    public static string PerfPerElasedTime = "00:00:00";
    public static string PerfNonRegElasedTime = "00:00:00";
    public static string PerfLbtElasedTime = "00:00:00";
    public static string CertElapsedTime = "00:00:00";
    public static string DutCtrlFname = "";
    /// <summary>
    /// Version labels include their parentheses. EU_VER_STR and EU_VER_STR_102 hold the same text,
    /// as do ALL_VER_STR and ALL_VER_STR_OLD.
    /// </summary>
    public static string EU_VER_STR = "(EU V1.6)";
    public static string US_VER_STR = "(US V1.5.1)";
    public static string AS_VER_STR = "(AS V1.1.1)";
    public static string KR_VER_STR = "(KR V1.2.1)";
    public static string SK_VER_STR = "(SK V0.7)";
    public static string TT_VER_STR = "(TT V0.1)";
    public static string IN_VER_STR = "(IN V1.1.1)";
    public static string AL_VER_STR = "(ICA V0.1)";
    public static string ALL_VER_STR = "(ALL V1.0.0)";
    public static string FUOTA_VER_STR = "(FUOTA V0.1)";
    public static string EU_VER_STR_102 = "(EU V1.6)";
    public static string EU_VER_STR_104 = "(EU V1.0.4)";
    public static string ALL_VER_STR_OLD = "(ALL V1.0.0)";
    public static string ALL_VER_STR_NEW = "(ALL V1.6)";
    public static string ALL_VER_STR_NEW_FUOTA = "(ALL FUOTA V1.6)";
    public static string ALL_VER_STR_RELAY = "(ALL RELAY V1.6)";
    public static string CLS_B_VER_STR = "(CLASS B V1.6)";
    public static string CLS_C_VER_STR = "(CLASS C V1.6)";
    public static string LINK_LOG_HEAD_TEXT = "";
}
