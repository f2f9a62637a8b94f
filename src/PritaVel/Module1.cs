/*
 * Static helpers for a Windows Forms program. They convert an RTF file to a Word .doc through Word
 * automation and then delete the RTF with Win32 calls, pull names, extensions and parent folders
 * out of backslash-separated paths, check command strings and return numeric codes, and reset the
 * colors of fixed certificate TreeView layouts to black. The methods keep no fields in common and
 * do not call one another, except that find_valid_ini uses find_ext. Each `_2` checker first cuts
 * out the text after a '<' and then applies the same rules as its plain twin.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using System.Globalization;                                             //for hex string parsing
using System.Security.AccessControl;

namespace PritaVel
{
    partial class Module1
    {
        /// <summary>
        /// Replaces the whole attribute set rather than adding to it. DeleteFile fails on a read-only
        /// file, so clearing that attribute has to come before the delete.
        /// </summary>
        [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetFileAttributesA", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public unsafe static extern int SetFileAttributesA(sbyte* p0, uint p1);

        /// <summary>
        /// Blocks the calling thread for the given number of milliseconds. If the caller is a UI
        /// thread, the form stops responding for that time.
        /// </summary>
        [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void Sleep(uint p0);

        /// <summary>
        /// Takes a pointer to a null-terminated ANSI path. It returns nonzero on success and zero
        /// on failure; because SetLastError is set, the failure code can be read with
        /// Marshal.GetLastWin32Error. The callers here ignore the result.
        /// </summary>
        [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DeleteFileA", SetLastError = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public unsafe static extern int DeleteFile(sbyte* p0);

        /// <summary>
        /// FnameStr is a path with no extension: ".rtf" is the input, ".doc" is the output, and the
        /// RTF is removed at the end. Every exception in either stage is caught and dropped, so the
        /// caller never learns whether the .doc was written or the RTF was deleted.
        /// </summary>
        internal static unsafe void CreateDoc(string FnameStr)
        {
            //파일 변환 - RTF -> DOC
            Microsoft.Office.Interop.Word.Application wordObj = null;
            // Any failure in this block (Word missing, file not found, save refused) jumps to the
            // empty catch. The method then goes on to the delete stage anyway.
            try
            {
                //Word 응용 프로그램 개체 초기화
                wordObj = new Microsoft.Office.Interop.Word.ApplicationClass();

                // Word's interop methods take object parameters by ref, so the paths and flags are
                // boxed into object locals rather than passed as string or bool literals.
                object File_PDF = FnameStr + ".pdf";
                object File_RTF = FnameStr + ".rtf";
                object File_DOC = FnameStr + ".doc";

                // Type.Missing tells the COM layer to use Word's default for each optional
                // positional parameter that is not supplied.
                object missing = Type.Missing;
                //WdSaveFormat.wdFormatRTF
                object rtfFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatRTF;

                //WdSaveFormat.wdFormatDocument 기본 문서 파일 형식입니다.
                object docFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument;

                //WdSaveFormat.wdFormatPDF
                object pdfFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatPDF;

                // Passed as Open's third argument, so the RTF is opened writable.
                object ReadOnlyfile = false;
                object visiblefile = true;

                // The arguments are positional: the file name comes first and ReadOnly third, and
                // every other slot takes Word's default.
                Document aDoc = wordObj.Documents.Open(ref File_RTF, ref missing, ref ReadOnlyfile,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing);

                aDoc.Activate();

                // Saves a copy in the binary .doc format under File_DOC. The open document now
                // refers to the .doc, not to the RTF.
                aDoc.SaveAs(ref File_DOC, ref docFormat, ref ReadOnlyfile, ref missing,
                    ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing);

                // Closes the document's window with default arguments. If the document has unsaved
                // changes, Word may decide whether to prompt.
                aDoc.ActiveWindow.Close(ref missing, ref missing);
                // The one-second pause runs on the caller's thread after the close and before the
                // RTF is deleted below.
                Sleep(1000);

                // The Word Document interface is normally not IDisposable, so this branch only
                // runs if the runtime object happens to implement it.
                if (aDoc is IDisposable)
                {
                    ((IDisposable)aDoc).Dispose();
                }

            }//try
            catch (Exception ex)
            {
            }

            // Runs whether or not the conversion above succeeded, so the RTF is deleted even when
            // no .doc was produced.
            try
            {
                // The Win32 "A" functions need a null-terminated ANSI string in unmanaged memory.
                // Characters outside the system code page may not survive this conversion.
                IntPtr strHG = Marshal.StringToHGlobalAnsi(FnameStr + ".rtf");
                sbyte* FnameStr_rtf = (sbyte*)strHG.ToPointer();
                // Overwrites the file's whole attribute set before the delete, as the
                // declaration's own summary requires. The return value is not checked.
                SetFileAttributesA(FnameStr_rtf, 32);
                DeleteFile(FnameStr_rtf);
                // The unmanaged buffer must stay allocated until both native calls have returned,
                // which is why it is freed only after DeleteFile.
                Marshal.FreeHGlobal(strHG);
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Integer division truncates toward zero, so 1023 bytes gives 0 and 2047 bytes gives 1. A
        /// missing file makes FileInfo.Length throw FileNotFoundException, which reaches the
        /// caller.
        /// </summary>
        internal static int get_file_size_kb(string fname)
        {
            FileInfo InfoFile = null;
            InfoFile = new FileInfo(fname);
            // Length is a long, and the division happens before the cast to int. Files up to about
            // 2 TB therefore fit without overflow.
            int FileSizeKB = (int)(InfoFile.Length / 1024);
            return FileSizeKB;
        }


        /// <summary>
        /// Returns the last tab-separated field: "1\tok\tC:\\a\\b.prj" gives "C:\\a\\b.prj", and a
        /// line with no tab comes back whole.
        /// </summary>
        internal static string find_fname_in_list(string str)
        {
            string[] words = null;
            string fname = null;

            try
            {
                // String.Split never returns an empty array, so indexing the last element cannot
                // fail. The catch is reached only when str is null.
                words = str.Split('\t');

                fname = words[words.Length - 1];

                return fname;
            }
            catch (Exception ex)
            {
                // An empty string is the failure value, so callers cannot tell a null input from
                // an input whose last field is empty.
                return "";
            }
        }


        /// <summary>
        /// Returns the file-name part when its extension equals ext exactly (ordinal,
        /// case-sensitive), and "" otherwise. For example, ("C:\\d\\r.txt", "txt") gives "r.txt",
        /// while "TXT" gives "".
        /// </summary>
        internal static string find_name(string str, string ext)
        {
            string[] words;
            string[] words2 = null;
            string fname = null;

            // Only '\\' counts as a separator, so a path written with '/' is treated as one long
            // file name. The Split runs outside the try, so a null str throws to the caller.
            words2 = str.Split('\\');
            fname = words2[words2.Length - 1];
            words = fname.Split('.');
            try
            {
                // With no dot in the name, words has one element, the whole name. "C:\\d\\txt"
                // with ext "txt" therefore also matches.
                if (words[words.Length - 1].Equals(ext)) return (fname);
                else return ("");
            }
            catch (Exception ex)
            {
                return "";
            }
        }


        /// <summary>
        /// Gives the text after the last dot of the last backslash segment: "C:\\a\\b.tar.gz" gives
        /// "gz". A name with no dot is returned whole, and "b." gives "". A null input throws.
        /// </summary>
        internal static string find_ext(string str)
        {
            string[] words;
            string[] words2 = null;
            string fname = null;

            words2 = str.Split('\\');
            fname = words2[words2.Length - 1];
            words = fname.Split('.');

            return words[words.Length - 1];
        }


        /// <summary>
        /// Strips the extension only when it is exactly "prj" or "ini" (lower case). "C:\\p\\t.prj"
        /// gives "t", "a.b.ini" gives "a.b", and "x.txt" or "T.PRJ" keep their extension.
        /// </summary>
        internal static string get_only_filename(string full_path_file_name)
        {
            string[] words;
            string[] words2 = null;
            string fname = null;
            string fname2 = null;
            int exttype = 0;

            // The folder part is dropped; only the last backslash segment is kept.
            words2 = full_path_file_name.Split('\\');
            fname = words2[words2.Length - 1];
            words = fname.Split('.');

            // exttype is how many trailing dot-parts to leave out of the rebuild: 1 for the two
            // known extensions, 0 otherwise.
            if (    words[words.Length - 1].Equals("prj")
                 || words[words.Length - 1].Equals("ini") )
                exttype = 1;
            else
                exttype = 0;

            if (words.Length > 1)
            {
                fname2 = "";
                // Rebuilds the name from its dot-parts, putting '.' only between parts that are
                // kept. For "a.b.ini" (3 parts, exttype 1), the loop adds "a", ".", "b" and stops
                // before "ini".
                for (int i = 0; i < words.Length - exttype; i++)
                {
                    fname2 = fname2 + (words[i]);
                    if (i < words.Length - 1 - exttype)
                        fname2 = fname2 + (".");
                }

                return fname2;
            }
            else
            {
                // No dot at all, so there is no extension to strip and the name is returned
                // unchanged.
                return fname;
            }
        }


        /// <summary>
        /// Like get_only_filename, but it keeps the folder and strips only a lower-case "prj"
        /// extension. "C:\\p\\t.prj" gives "C:\\p\\t", and "C:\\p\\t.ini" keeps ".ini".
        /// </summary>
        internal static string find_prj_path(string full_path_file_name)
        {
            string[] words;
            string[] words2 = null;
            string fname = null;
            string fpath = null;
            string fname2 = null;
            int exttype = 0;

            fpath = "";
            fname = "";

            words2 = full_path_file_name.Split('\\');
            // Every segment except the last is followed by a backslash, so fpath ends with '\\'
            // and can be joined straight to the name. With no backslash in the input, fpath stays
            // "".
            for (int i = 0; i < words2.Length - 1; i++)
                fpath = fpath + words2[i] + "\\";
            
            words = words2[words2.Length - 1].Split('.');
            if (words[words.Length - 1].Equals("prj"))
                exttype = 1;
            else
                exttype = 0;
            
            if (words.Length > 1)
            {
                // Same rebuild as in get_only_filename: the kept dot-parts are joined with '.',
                // and a final "prj" part is dropped.
                for (int i = 0; i < words.Length - exttype; i++)
                {
                    fname = fname + (words[i]);
                    if (i < words.Length - 1 - exttype)
                        fname = fname + (".");
                }

                return (fpath+fname);
            }
            else
            {
                // A name with no dot is appended unchanged after the folder.
                return (fpath+words[words.Length-1]);
            }
        }


        /// <summary>
        /// Returns the parent folder without a trailing backslash: "C:\\p\\q\\t.prj" gives
        /// "C:\\p\\q". An input with no backslash gives "", and a path ending in '\\' gives the
        /// path minus that one character.
        /// </summary>
        internal static string mother_path(string full_path_prj_ini)
        {
            int i;
            string file_path = null;
            string[] words = null;

            file_path = "";
            i = 0;
            words = full_path_prj_ini.Split('\\');
            if (words.Length > 1)
            {
                // The first segment goes in without a leading separator, and each later one is
                // prefixed with '\\'. Empty segments from doubled backslashes are kept, so the
                // doubling survives.
                for (i = 0; i < words.Length - 1; i++)
                {
                    if (i == 0) file_path = file_path + (words[i]);
                    else file_path = file_path + ("\\" + words[i]);
                }
            }
            return file_path;
        }
        

        /// <summary>
        /// 0 means the extension is "ini" or "INI" and -1 means anything else. Mixed case such as
        /// "Ini" is rejected, and a name with no dot is judged by its whole text.
        /// </summary>
        internal static int find_valid_ini(string fname)
        {
            if (find_ext(fname).Equals("ini") || find_ext(fname).Equals("INI")) return (0);
            else return (-1);
        }


        /// <summary>
        /// The result codes: 0 means accepted (an empty command counts) and -1 means no known
        /// keyword. Any other value marks a known keyword written the wrong way. The keyword groups
        /// are tested in order with case-sensitive Contains, so a command that has both "CONF:" and
        /// "SLEEP" is judged by the CONF rules.
        /// </summary>
        internal static int verify_rwc_cmd(string cmd)
        {
            string[] words;

            if (cmd.Length == 0) return (0);
            // Split(' ') keeps empty pieces, so a trailing space yields a final "" element. That
            // element is what the checks below treat as a malformed ending.
            words = cmd.Split(' ');

            if (cmd.Contains("CONF:") || cmd.Contains("*SAVE") || cmd.Contains("START_FOR"))
            {
                // This group needs at least one argument: "CONF:V 5" gives 0, "CONF:V 5 " gives 3,
                // and a bare "CONF:V" gives 3.
                if (words.Length >= 2)
                {
                    if (words[words.Length - 1].Equals("")) return (3);
                    else return (0);
                }
                else
                {
                    return (3);
                }
            }
            else if (cmd.Contains("READ:") || cmd.Contains("END_FOR") || cmd.Contains("#"))
            {
                // This group takes no required argument. Split always returns at least one
                // element, so only a trailing space changes the result: "READ:V" gives 0 and
                // "READ:V " gives 5.
                if (words.Length >= 1)
                {
                    if (words[words.Length - 1].Equals("")) return (5);
                    else return (0);
                }
                else
                {
                    return (8);
                }
            }
            else if (cmd.Contains("EXEC:") || cmd.Contains("*IDN?") || cmd.Contains("*SERIAL?"))
            {
                // The same shape as the group above, but a trailing space gives 10: "*IDN?" gives
                // 0 and "*IDN? " gives 10.
                if (words.Length >= 1)
                {
                    if (words[words.Length - 1].Equals("")) return (10);
                    else return (0);
                }
                else
                {
                    return (10);
                }
            }
            else if (cmd.Contains("SLEEP"))
            {
                // SLEEP needs a value: "SLEEP 100" gives 0, while "SLEEP" and "SLEEP 100 " both
                // give 1.
                if (words.Length >= 2)
                {
                    if (words[words.Length - 1].Equals("")) return (1);
                    else return (0);
                }
                else
                {
                    return (1);
                }
            }
            else
            {
                return (-1);
            }
        }


        /// <summary>
        /// The same rules and result codes as verify_rwc_cmd, applied to the text after the first
        /// '&lt;'.
        /// </summary>
        internal static int verify_rwc_cmd_2(string RmtCmd)
        {
            string[] words2;
            string TestPrmt = null;
            string[] words1 = null;

            TestPrmt = "";

            // With two or more '<', only the text between the first and second '<' is checked.
            // With none, the whole string is checked, so an input without '<' behaves exactly like
            // verify_rwc_cmd.
            words2 = RmtCmd.Split('<');
            if (words2.Length > 1)
                TestPrmt = words2[1];
            else
                TestPrmt = RmtCmd;

            words1 = TestPrmt.Split(' ');
            // The empty check comes after the split, so an input such as "X<" yields an empty
            // TestPrmt and is accepted with 0.
            if (TestPrmt.Length == 0) return (0);
            if (TestPrmt.Contains("CONF:") || TestPrmt.Contains("*SAVE") || TestPrmt.Contains("START_FOR"))
            {
                if (words1.Length >= 2)
                {
                    if (words1[words1.Length - 1].Equals("")) return (3);
                    else return (0);
                }
                else
                {
                    return (3);
                }
            }
            else if (TestPrmt.Contains("READ:") || TestPrmt.Contains("END_FOR") || TestPrmt.Contains("#"))
            {
                if (words1.Length >= 1)
                {
                    if (words1[words1.Length - 1].Equals("")) return (5);
                    else return (0);
                }
                else
                {
                    return (8);
                }
            }
            else if (TestPrmt.Contains("EXEC:") || TestPrmt.Contains("*IDN?") || TestPrmt.Contains("*SERIAL?"))
            {
                if (words1.Length >= 1)
                {
                    if (words1[words1.Length - 1].Equals("")) return (10);
                    else return (0);
                }
                else
                {
                    return (10);
                }
            }
            else if (TestPrmt.Contains("SLEEP"))
            {
                if (words1.Length >= 2)
                {
                    if (words1[words1.Length - 1].Equals("")) return (1);
                    else return (0);
                }
                else
                {
                    return (1);
                }
            }
            else
            {
                return (-1);
            }
        }


        /// <summary>
        /// The codes differ from the RWC checkers: for SLEEP, a trailing space gives 6 and a
        /// missing value gives 1. For START_FOR, a trailing space gives 7 and a missing value gives
        /// 6. Anything without a keyword must appear in the grid or gets 11. SLEEP is tested first,
        /// so "SLEEP" wins over "START_FOR".
        /// </summary>
        internal static int verify_dut_cmd(string cmd, DataGridView DGRID_DUT_CMD)
        {
            string[] words = null;
            int i = 0;
            string cmd_label = null;

            i = 0;

            // Splitting on ' ' keeps a trailing empty element for a trailing space; that is the
            // case behind codes 6, 7 and 8.
            words = cmd.Split(' ');
            if (cmd.Contains("SLEEP"))
            {
                if (words.Length >= 2)
                {
                    if (words[words.Length - 1].Equals("")) return (6);
                    else return (0);
                }
                else
                {
                    return (1);
                }
            }
            else if (cmd.Contains("START_FOR"))
            {
                if (words.Length >= 2)
                {
                    if (words[words.Length - 1].Equals("")) return (7);
                    else return (0);
                }
                else
                {
                    return (6);
                }
            }
            else if (cmd.Contains("END_FOR") || cmd.Contains("#"))
            {
                if (words.Length >= 1)
                {
                    if (words[words.Length - 1].Equals("")) return (8);
                    else return (0);
                }
                else
                {
                    return (8);
                }
            }
            else
            {

                // A match means the text in column index 1 of some row contains cmd as a
                // substring, so "VOLT" matches a row labelled "VOLT:SET". An empty cmd matches the
                // first row, and an empty grid always gives 11.
                for (i = 0; i < DGRID_DUT_CMD.Rows.Count; i++)
                {
                    cmd_label = DGRID_DUT_CMD.Rows[i].Cells[1].Value.ToString();
                    if (cmd_label.Contains(cmd))
                        return (0);
                }
                return (11);
            }
        }



        /// <summary>
        /// Returns a new array holding the string's characters; a null input throws
        /// NullReferenceException.
        /// </summary>
        internal static char[] myStr2CharArr(string Str)
        {
            char[] MyChar=null;
            MyChar = Str.ToCharArray();
            return (MyChar);
        }


        /// <summary>
        /// Parses the hex digits after the first 'x': "0x1F" gives 31. "1F" (no 'x'), "0X1F" (upper
        /// case X), "0x" and "0xZZ" all give 0, the same as a real "0x0", so 0 cannot be read as a
        /// failure flag.
        /// </summary>
        internal static int hexstr_2_int(string hexstr)
        {
            int HexVal;
            string[] tmp = null;

            HexVal = 0;
            try
            {
                tmp = hexstr.Split('x');
                // HexNumber parsing into int accepts any 32-bit pattern: "0xFFFFFFFF" gives -1.
                // More than eight significant digits overflow, and the catch turns that into 0.
                // Leading and trailing whitespace is allowed.
                HexVal = int.Parse(tmp[1], System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception ex)
            {
                HexVal = 0;
            }

            return HexVal;
        }


        /// <summary>
        /// The same checks and codes as verify_dut_cmd, applied to the text after the first '&lt;'.
        /// </summary>
        internal static int verify_dut_cmd_2(string DUT_CMD, DataGridView DGRID_DUT_CMD)
        {
            string[] tmp;
            string[] tmp2;
            int i;
            string cmd_label;

            i = 0;
            cmd_label = null;

            tmp2 = DUT_CMD.Split('<');
            // The command must contain '<'; without one, tmp2 has a single element and this index
            // throws IndexOutOfRangeException, which reaches the caller.
            cmd_label = tmp2[1];
            tmp = cmd_label.Split(' ');
            if (cmd_label.Contains("SLEEP"))
            {
                if (tmp.Length >= 2)
                {
                    if (tmp[tmp.Length - 1].Equals("")) return (6);
                    else return (0);
                }
                else
                {
                    return (1);
                }
            }
            else if (cmd_label.Contains("START_FOR"))
            {
                if (tmp.Length >= 2)
                {
                    if (tmp[tmp.Length - 1].Equals("")) return (7);
                    else return (0);
                }
                else
                {
                    return (6);
                }
            }
            else if (cmd_label.Contains("END_FOR") || cmd_label.Contains("#"))
            {
                if (tmp.Length >= 1)
                {
                    if (tmp[tmp.Length - 1].Equals("")) return (8);
                    else return (0);
                }
                else
                {
                    return (8);
                }
            }
            else
            {
                // A match means the grid text in column index 1 contains the extracted label, the
                // same direction as in verify_dut_cmd.
                for (i = 0; i < DGRID_DUT_CMD.Rows.Count; i++)
                {
                    string str = DGRID_DUT_CMD.Rows[i].Cells[1].Value.ToString();
                    if (str.Contains(cmd_label))
                        return (0);
                }
                return (11);
            }
        }


        /// <summary>
        /// Returns the first ';'-separated command: "A;B;C" gives "A". Both an empty input and an
        /// input starting with ';' give a single space " " rather than "", so callers get a
        /// non-empty string back.
        /// </summary>
        internal static string parsing_dut_cmd(string Cmd)
        {
            string[] words = { "0", };
            int i;

            if (Cmd.Length > 0)
            {
                words = Cmd.Split(';');
                i = 0;                      // 맨 앞 command

                if (words[i].Length > 0)
                {
                    return (words[i]);
                }
                else
                {
                    return (" ");
                }
            }
            else
            {
                return (" ");
            }
        }


        /// <summary>
        /// Assumes a fixed tree shape: the first root node needs at least 18 children, each with at
        /// least the grandchildren listed below. A smaller tree throws ArgumentOutOfRangeException
        /// part way through, leaving the earlier nodes already recolored. Nodes deeper than
        /// grandchildren are not touched.
        /// </summary>
        internal static void set_as_cert_item_black(System.Windows.Forms.TreeView TREE_CERTI)
        {
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].ForeColor = System.Drawing.Color.Black;

            // Each block below recolors the grandchildren of one child. The counts per child (1,
            // 2, 1, 2, 2, 4, 2, 1, 1, 5, 2, 5, 1, 1, 13, 5, 5, 4) must match the tree built for
            // this layout.
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[1].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[1].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[1].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[3].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[1].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[4].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].Nodes[1].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[4].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[13].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[14].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[4].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[5].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[6].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[7].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[8].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[9].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[10].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[11].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[12].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[15].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[4].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[16].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[4].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[17].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[3].ForeColor = System.Drawing.Color.Black;

            return;
        }


        /// <summary>
        /// Works like set_as_cert_item_black but for a different layout: the first root node needs
        /// at least 14 children and the grandchild counts listed below. Any node beyond those
        /// indexes keeps its current color.
        /// </summary>
        internal static void set_in_cert_item_black(System.Windows.Forms.TreeView TREE_CERTI)
        {
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].ForeColor = System.Drawing.Color.Black;

            // The grandchild counts used per child are 1, 1, 8, 4, 1, 6, 2, 1, 1, 9, 1, 1, 3 and
            // 1; a shorter branch throws ArgumentOutOfRangeException at that line.
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[4].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[5].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[6].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[7].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[3].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[4].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[5].ForeColor = System.Drawing.Color.Black;


            TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[1].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[3].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[4].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[5].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[6].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[7].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[8].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = System.Drawing.Color.Black;

            TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[1].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[2].ForeColor = System.Drawing.Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[0].ForeColor = System.Drawing.Color.Black;
        }
    }
}
