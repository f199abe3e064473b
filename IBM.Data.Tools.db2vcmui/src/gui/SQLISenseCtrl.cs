/*
 * Turns a RichTextBox into a SQL editor that recolours its text as it changes. Text changes run
 * RefreshTheTokenColors, which calls Detect. Detect takes either the space-bounded word around the
 * caret or the whole text and splits it on whitespace. It finds each token's absolute position in
 * Text, selects it and sets its colour: blue for keywords and data-type prefixes, purple for ?, :
 * and @ symbols, dark gray for grayed-out prefixes, green for -- comments, and black otherwise.
 * Colouring goes through the box's own selection, so the caret is saved first and put back
 * afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{
    /// <summary>
    /// Summary description for SQLISenseCtrl which represents the source editor
    /// </summary>
    [GuidAttribute("1A4A6789-399C-4f7c-906E-78D961D4D08C")]
    public class SQLISenseCtrl : System.Windows.Forms.RichTextBox
    {
        [DllImport("user32.dll", EntryPoint="LockWindowUpdate", CharSet=CharSet.Auto)]
        private static extern bool LockWindowUpdate(IntPtr hWnd);
        /// <summary>
        /// Right-click menu holding Copy, Cut and Paste; ContextMenu_Popup enables each item just
        /// before the menu shows.
        /// </summary>
        private System.Windows.Forms.ContextMenu m_contextMenu;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.MenuItem m_copyMenuItem;
        private System.Windows.Forms.MenuItem m_cutMenuItem;
        private System.Windows.Forms.MenuItem m_pasteMenuItem;
        private bool m_colorFull;
        private string[] m_grayedOutCode;
        private bool m_ColorfullStartPos;
        private string[] m_userDefinedKeyWords;
        /// <summary>
        /// True only while OnHandleCreated puts the text in again; OnTextChanged then withholds
        /// TextChanged, so neither colouring nor outside listeners run for that reset.
        /// </summary>
        private bool m_settingTextAgain;

        /// <summary>
        /// Searched by binary search in _isKeyWord, so this list must stay in ascending
        /// String.Compare order and in upper case, because tokens are upper-cased before lookup.
        /// </summary>
        private static string[] m_sqlKeyWords = {
                                                    "ALL","AND","AS","ASC",
                                                    "BEGIN","BLOB","BY",
                                                    "CALL","CHAR","CHARACTER",
                                                    "CHECK","COMMIT","CONCAT","CREATE","CURRENT",
                                                    "DATABASE","DATE","DECIMAL","DEFAULT",
                                                    "DELETE","DESC","DISTINCT","DROP",
                                                    "ENCRYPT","ENCRYPTION","EXPLAIN",
                                                    "FETCH","FOR","FOREIGN","FROM",
                                                    "GRANT","GROUP",
                                                    "IN","INDEX","INSERT","INT","INTEGER","INTO","IS",
                                                    "KEY",
                                                    "LIKE","LIMIT",
                                                    "NEW","NOT","NULL",
                                                    "OF","ON","ONLY","OR","ORDER",
                                                    "PRIMARY",
                                                    "QUERYNO",
                                                    "READ","REFERENCES","REORG","REVOKE","ROLLBACK",
                                                    "SELECT","SET","SMALLINT","SPECIFIC",
                                                    "TABLE","TIME","TIMESTAMP","TO","TRANSACTION",
                                                    "UPDATE","USING",
                                                    "VALUES","VARCHAR",
                                                    "WHERE","WITH"
                                                };

        /// <summary>
        /// Matched by prefix, not exactly, so a token such as DATABASE also matches DATA here and
        /// is coloured blue.
        /// </summary>
        private static string[] SUPPLEMENTAL_DTYPES =
        {
            ///////////////////////////////////////////////////////////////
            //\ SUPPLEMENTAL ... (DISPLAY TYPES !!) /////////////////////////
            ///////////////////////////////////////////////////////////////
            IBMDB2DataType.ENCODING_EBCDIC, IBMDB2DataType.ENCODING_ASCII,
            "BIT", "DATA", "SBCS", "CCSID", "ASCII", "MIXED"
        };
        /// <summary>
        /// Used for both Font and SelectionFont, so newly typed text gets the same face as the
        /// initial text.
        /// </summary>
        private System.Drawing.Font m_textFont = new System.Drawing.Font("Helvetica", 12, FontStyle.Regular, GraphicsUnit.Point);

        public SQLISenseCtrl()
        {
            InitializeComponent();
            // Defaults: no user keywords, no grayed-out prefixes, colouring switched on, and
            // colouring limited to the word around the caret whenever the caret is past position
            // 0.
            UserDefinedKeyWords = null;
            GrayedOutCode = null;
            MakeITColorfull = true;
            MakeItColorfulFromTheCurrentPosition = true;
        }

        /// <summary>
        /// Any special user defined keyWords that should be highlighted in blue colour when the code
        /// is beign displayed. For ex: A connection name.
        /// </summary>
        public string[] UserDefinedKeyWords
        {
            get
            {
                return m_userDefinedKeyWords;
            }
            set
            {
                m_userDefinedKeyWords = value;
            }
        }

        /// <summary>
        /// When false, RefreshTheTokenColors returns at once and existing colours are left as they
        /// are.
        /// </summary>
        public bool MakeITColorfull
        {
            get
            {
                return m_colorFull;
            }
            set
            {
                m_colorFull = value;
            }
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            IDataObject clipData = Clipboard.GetDataObject();
            // Paste is offered only when the clipboard holds data that can be read as text.
            m_pasteMenuItem.Enabled = clipData.GetDataPresent(DataFormats.Text);

            // Cut and Copy need a selection; with a zero-length selection both are disabled.
            if (SelectionLength == 0)
            {
                m_cutMenuItem.Enabled = false;
                m_copyMenuItem.Enabled = false;
            }
            else
            {
                m_cutMenuItem.Enabled = true;
                m_copyMenuItem.Enabled = true;
            }
        }

        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            Paste();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Size = new System.Drawing.Size(350, 300);
            this.TextChanged += new EventHandler(SQLISense_TextChanged);
            this.Font = m_textFont;
            this.SelectionFont = m_textFont;
            m_contextMenu = new ContextMenu();
            m_copyMenuItem = new MenuItem();
            m_cutMenuItem = new MenuItem();
            m_pasteMenuItem = new MenuItem();
	        m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            m_copyMenuItem,
            m_cutMenuItem,
            m_pasteMenuItem});

            // 
            // copyMenuItem
            // 
            m_copyMenuItem.Index = 0;
            m_copyMenuItem.Text = "Copy";
	        m_copyMenuItem.Click +=new EventHandler(this.CopyMenuItem_Click);

            // 
            // cutMenuItem
            // 
            m_cutMenuItem.Index = 1;
            m_cutMenuItem.Text = "Cut";
	        m_cutMenuItem.Click +=new EventHandler(this.CutMenuItem_Click);

            // 
            // pasteMenuItem
            // 
            m_pasteMenuItem.Index = 2;
            m_pasteMenuItem.Text = "Paste";
	        m_pasteMenuItem.Click +=new EventHandler(this.PasteMenuItem_Click);

            // 
            // contextMenu
            // 
	        m_contextMenu.Popup += new EventHandler(this.ContextMenu_Popup);
            ContextMenu = m_contextMenu;
        }
        #endregion

        private void SQLISense_TextChanged(object sender, EventArgs e)
        {
            RefreshTheTokenColors();
        }

        /// <summary>
        /// For Mono's RichTextBox: text set before the handle exists is wrapped, colour runs and
        /// all, at the box's default width when the handle comes, which loses its colours and
        /// leaves runs that the next re-wrap cannot draw. The text is put in again at the box's own
        /// width, with no TextChanged since it is the same text, and coloured anew.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The current text is kept so it can be assigned again after the handle exists.
            string text = Text;
            m_settingTextAgain = true;
            Text = null;
            Text = text;
            m_settingTextAgain = false;
            RefreshTheTokenColors();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_settingTextAgain)
                base.OnTextChanged(e);
        }

        public void RefreshTheTokenColors()
        {
            if (!MakeITColorfull)
            {
                return;
            }
            Detect();
            // For Mono's RichTextBox: deleting the last character, when it starts a colour run of
            // its own, leaves the empty run after the text unshifted unless both runs have the same
            // colour, and the box can no longer be drawn. So that empty run is not set black (typed
            // text takes the colour before it until its word is coloured): the last token's
            // colouring reaches it, and trailing whitespace, which no token covers, is coloured
            // black with it.
            if (TextLength > 0 && Char.IsWhiteSpace(Text[TextLength - 1]))
            {
                // The caret is saved so colouring the last character does not move the user's
                // insertion point.
                int caret = SelectionStart;
                Select(TextLength - 1, 1);
                SelectionColor = Color.Black;
                Select(caret, 0);
            }
        }

        /// <summary>
        /// When true and the caret is past position 0, Detect colours only the word around the
        /// caret instead of the whole text.
        /// </summary>
        public bool MakeItColorfulFromTheCurrentPosition
        {
            get
            {
                return m_ColorfullStartPos;
            }
            set
            {
                m_ColorfullStartPos = value;
            }
        }

        public void Detect()
        {
            try
            {
                string txt;
                int start;
                // Caret mode needs a character before the caret to start from; at position 0 or
                // with the flag off, the whole text is coloured.
                if ((SelectionStart > 0) && (MakeItColorfulFromTheCurrentPosition))
                {
                    int len;
                    if (Text != null)
                        len = Text.Length;
                    else
                        len = 0;
                    char[] allTxt;
                    int end;
                    // Only the space character bounds a word here; tabs and line breaks do not.
                    // Example: for "SELECT * FR" with the caret at 11, start walks back from 10 to
                    // the space at 8.
                    start = SelectionStart - 1;
                    allTxt = Text.ToCharArray();
                     //go back to the space
                    if (allTxt[start] == ' ')
                    {
                        while (start > 0 && allTxt[start] == ' ')
                            start--;
                    }
                    while (start > 0 && allTxt[start] != ' ')
                        start--;

                    //go forward to the space
                    end = SelectionStart - 1;
                    while (end < len && allTxt[end] == ' ')
                        end++;
                    while (end < len && allTxt[end] != ' ')
                        end++;
                    Int32 narrLen = end - start;
                    txt = Text.Substring(start, narrLen);
                    // A window of only whitespace has nothing to colour, so the method leaves
                    // before touching the selection.
                    if (txt.Trim().Length == 0)
                    {
                        return;
                    }
                }
                else
                {
                    // Whole-text mode searches from position 0.
                    start = 0;
                    txt = Text;
                }

                // A null separator array splits on any whitespace, so runs of whitespace yield
                // empty tokens, which the emptiness check below skips.
                string[] toks = txt.Split((Char[])null);
                if (null == toks)
                    return;
                int tokCount = toks.Length;
                // Saved so the caret can be restored after the loop has moved the selection
                // around.
                int curSelStart = SelectionStart;

                for (int t = 0; t < tokCount; )
                {
                    String curTok = toks[t++];
                    String curTokUp = curTok.ToUpper().Trim();
                    if (curTokUp != string.Empty)
                    {
                        // Searches the whole Text from the running start, which gives an absolute
                        // position even when only a window was split.
                        start = Text.IndexOf(curTok, start);

                        if (curTok.StartsWith("--"))
                        {
                            // For a comment, the span widens to the next line break; if none
                            // follows, only this token is coloured green.
                            int newLineIdx = Text.IndexOf(@"--",start);
                            int lineEnd = Text.IndexOf("\n",newLineIdx);
                            if (lineEnd == -1)
                                lineEnd = Text.IndexOf("\r", newLineIdx);
                            if(lineEnd != -1)
                            {
                                curTokUp = Text.Substring(newLineIdx, lineEnd - newLineIdx);
                                String[] commToks = curTokUp.Split((Char[])null);
                                int commTokCount = commToks.Length;
                                // The comment's remaining words are skipped, since the whole span
                                // to the line end is coloured here.
                                t += commTokCount - 1;
                            }
                        }

                        // Length comes from the trimmed upper-case token or from the comment span,
                        // so the selection covers exactly what was matched.
                        int narrLen = curTokUp.Length;
                        SelectionStart = start;
                        SelectionLength = narrLen;

                        // Keyword colouring wins over every other rule, so a keyword is blue even
                        // when it also starts with a grayed-out prefix.
                        if (!(IsKeyWord(curTokUp)))
                        {
                            //purle for named symbols
                            if (curTokUp.StartsWith("?") || curTokUp.StartsWith(":") || curTokUp.StartsWith("@"))
                            {
                                SelectionColor = Color.Purple;
                            }
                            else if ((GrayedOutCode != null) && (_isKeyWordDataType(curTokUp,GrayedOutCode)))
                            {
                                SelectionColor = Color.DarkGray;
                            }
                            else if (curTokUp.StartsWith("--"))
                            {
                                SelectionColor = Color.Green;
                            }
                            else
                            {
                                SelectionColor = Color.Black;
                            }
                        }
                        else
                        {
                            SelectionColor = Color.Blue;
                        }

                        // Moving start past the coloured span makes repeated words map to
                        // successive occurrences: for "AND AND", the second search starts at 3 and
                        // finds 4.
                        start += narrLen;
                    }
                    // The selection is parked at the end of the text with no length after each
                    // token.
                    SelectionStart = Text.Length;
                    SelectionLength = 0;
                }
                // The caret goes back to where it was before colouring, with nothing selected.
                SelectionStart = curSelStart;
                SelectionLength = 0;

            }
            catch (Exception e)
            {
                // Any exception while colouring is reported in a message box instead of being
                // passed to the caller.
                MessageBox.Show("Method:: Detect() -- Internal Error that should never happen - Please report to customer support: " + e.Message);
            }
        }

        /// <summary>
        /// Prefixes whose tokens are shown dark gray when they are not keywords or named symbols;
        /// null turns the rule off.
        /// </summary>
        public string[] GrayedOutCode
        {
            set
            {
                m_grayedOutCode = value;
            }
            get
            {
                return m_grayedOutCode;
            }
        }

        private bool IsKeyWord(string str)
        {
            // Checks in order: exact match in the SQL list, exact match in the user list, then
            // prefix match against the DB2 type list and the supplemental display types.
            if ((_isKeyWord(m_sqlKeyWords,str)) || (_isKeyWord(UserDefinedKeyWords,str)) || 
                (_isKeyWordDataType(str,IBMDB2DataType.DBTYPE_LIST)) || (_isKeyWordDataType(str, SUPPLEMENTAL_DTYPES)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the token starts with any entry, so a typed length suffix still
        /// counts; for example, VARCHAR(30) matches an entry VARCHAR.
        /// </summary>
        private bool _isKeyWordDataType(string str, string[] dtypes)
        {
            foreach (string curKwdType in dtypes)
            {
                if (str.StartsWith(curKwdType))
                    return true;
            }
            return false;
        }

        private bool _isKeyWord(string[] keyWords, string str)
        {
            // A null list, as user keywords are by default, simply matches nothing.
            if (keyWords == null)
                return false;
            int low = 0;
            int high = (keyWords.Length) - 1;
            int cmp=0;
            while(low <= high)
            {
                // Halves the range between low and high until the entry is found or the range is
                // empty.
                int mid = (low + high) >> 1;
                // String.Compare here is case-sensitive and culture-aware, which is why the sort
                // order of the lists must follow the same comparison.
                cmp = String.Compare(str,keyWords[mid]);
                if(cmp < 0)
                {
                    high = mid - 1;
                }
                else if(cmp > 0)
                {
                    low = mid + 1;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
