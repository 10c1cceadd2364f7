/*
 * Provides a Windows Forms tool that uses PdfSharp to merge several PDFs into one or to split one
 * PDF into single-page files, plus a command-line self-test and a page-size lookup table. Files
 * enter the form by drag-and-drop or a dialog, both through AddFiles, which stores each file's
 * full path in its list item's Tag. Merge reads those Tags in list order. Split uses the file
 * picked with SplitPickClick if there is one, otherwise the first selected list item. Main runs
 * SelfTest when the first argument is "--selftest" and opens the form otherwise; SelfTest repeats
 * the same merge and split calls on generated files and records results in static counters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GreenToolbox
{
    // PDF 处理工具：合并 PDF（多文件按顺序拼成一个）/ 拆分 PDF（按页拆分）
    // 纯本地处理：用 PdfSharp 读写 PDF，不上传任何文件。

    public class PdfToolForm : Form
    {
        /// <summary>
        /// The item order here is the merge order. Column 0 holds the 1-based position, kept in
        /// step by Renumber, and each item's Tag holds the full path that MergeClick and SplitClick
        /// open.
        /// </summary>
        ListView lv;
        Button btnAdd, btnRemove, btnUp, btnDown, btnMerge, btnSplit, btnPickSplit;
        Label lblStatus;
        ProgressBar progress;
        /// <summary>
        /// Empty until SplitPickClick sets it. Once set, SplitClick uses it ahead of any list
        /// selection.
        /// </summary>
        string splitSource = "";

        public PdfToolForm()
        {
            // All controls are created here. Apart from drag-and-drop, the only behaviour is the
            // click handlers wired during this call.
            InitUi();
        }

        void InitUi()
        {
            Text = "PDF 处理 - 绿色工具箱";
            Font = new Font("Microsoft YaHei UI", 9.5f);
            BackColor = Color.White;
            ForeColor = Color.FromArgb(34, 40, 36);
            ClientSize = new Size(720, 540);
            MinimumSize = new Size(640, 500);
            // Without AllowDrop the form never raises DragEnter or DragDrop, so the two handlers
            // below would never run.
            AllowDrop = true;
            DragEnter += OnDragEnter;
            DragDrop += OnDragDrop;

            // y is a vertical cursor that each block advances. The list starts at y=46, and the
            // side buttons sit at 46, 84, 122 and 160. After +344 the action buttons are at 390,
            // the progress bar at 442 and the status label at 462.
            int pad = 20;
            int y = 16;
            var lblHint = new Label { Text = "合并：把多个 PDF 按顺序合成一个（可拖入排序）｜拆分：把一个 PDF 每页导出为单独文件",
                AutoSize = true, ForeColor = COL_GRAY, Location = new Point(pad, y) };
            Controls.Add(lblHint);
            y += 30;

            lv = new ListView { Location = new Point(pad, y), Size = new Size(500, 330),
                View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            lv.Columns.Add("#", 34);
            lv.Columns.Add("文件", 320);
            lv.Columns.Add("页数", 60);
            lv.Columns.Add("大小", 80);
            Controls.Add(lv);

            // 右侧按钮列
            btnAdd = MkBtn("添加 PDF", 530, y, 166, false, AddClick);
            btnRemove = MkBtn("移除选中", 530, y + 38, 166, false, RemoveClick);
            btnUp = MkBtn("上移", 530, y + 76, 80, false, UpClick);
            btnDown = MkBtn("下移", 616, y + 76, 80, false, DownClick);
            btnPickSplit = MkBtn("选择要拆分的 PDF…", 530, y + 114, 166, false, SplitPickClick);

            y += 344;
            // Uses the same filled style as MkBtn's primary branch, but it is 36 px tall instead
            // of 30.
            btnMerge = new Button { Text = "① 合并为一个 PDF", Location = new Point(pad, y),
                Size = new Size(200, 36), BackColor = COL_GREEN, ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            btnMerge.FlatAppearance.BorderSize = 0;
            btnMerge.Click += MergeClick;
            Controls.Add(btnMerge);

            btnSplit = new Button { Text = "② 拆分上方选中的 PDF", Location = new Point(pad + 216, y),
                Size = new Size(200, 36), FlatStyle = FlatStyle.Flat };
            btnSplit.FlatAppearance.BorderColor = COL_GREEN;
            btnSplit.ForeColor = Color.FromArgb(0, 110, 66);
            btnSplit.Click += SplitClick;
            Controls.Add(btnSplit);

            y += 52;
            progress = new ProgressBar { Location = new Point(pad, y), Size = new Size(676, 8) };
            Controls.Add(progress);
            y += 20;
            lblStatus = new Label { Text = "纯本地处理，文件不上传。加密 PDF 需先解密（本工具不处理密码）。",
                Location = new Point(pad, y), AutoSize = true, ForeColor = COL_GRAY };
            Controls.Add(lblStatus);
        }

        /// <summary>
        /// Builds a flat button 30 px high. When primary is true it fills it green with white text
        /// and no border; otherwise it draws a green border with dark green text. The button is
        /// added to Controls and given its click handler before being returned, so callers only
        /// keep the reference.
        /// </summary>
        Button MkBtn(string text, int px, int py, int w, bool primary, EventHandler onClick)
        {
            var b = new Button { Text = text, Location = new Point(px, py), Size = new Size(w, 30),
                FlatStyle = FlatStyle.Flat };
            if (primary)
            {
                b.BackColor = COL_GREEN;
                b.ForeColor = Color.White;
                b.FlatAppearance.BorderSize = 0;
            }
            else
            {
                b.FlatAppearance.BorderColor = COL_GREEN;
                b.ForeColor = Color.FromArgb(0, 110, 66);
            }
            b.Click += onClick;
            Controls.Add(b);
            return b;
        }

        void OnDragEnter(object sender, DragEventArgs e)
        {
            // Only file-list drags get the Copy effect. Any other data keeps the default effect,
            // so the drop is refused and OnDragDrop does not run.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
        }

        void OnDragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null) AddFiles(files);
        }

        void AddClick(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = "PDF 文件 (*.pdf)|*.pdf";
                dlg.Multiselect = true;
                dlg.Title = "选择要合并的 PDF（顺序=列表顺序）";
                if (dlg.ShowDialog() == DialogResult.OK)
                    AddFiles(dlg.FileNames);
            }
        }

        /// <summary>
        /// Skips paths that do not exist or do not end in ".pdf", ignoring case because of ToLower,
        /// so "A.PDF" is accepted. Each remaining file is opened only to read its page count; a
        /// file that fails to open is left out and only its message goes to the status label. A
        /// later failure overwrites an earlier message. The same path can be added twice and will
        /// then be merged twice.
        /// </summary>
        void AddFiles(string[] paths)
        {
            foreach (var p in paths)
            {
                if (!File.Exists(p) || !p.ToLower().EndsWith(".pdf")) continue;
                try
                {
                    // InformationOnly mode is enough to read PageCount. A file that throws here,
                    // for example an encrypted one, never enters the list.
                    var doc = PdfSharp.Pdf.IO.PdfReader.Open(p, PdfSharp.Pdf.IO.PdfDocumentOpenMode.InformationOnly);
                    // Count+1 is taken before the Add, so a new item gets the next position, just
                    // as Renumber would give it.
                    var item = new ListViewItem((lv.Items.Count + 1).ToString());
                    item.SubItems.Add(Path.GetFileName(p));
                    item.SubItems.Add(doc.PageCount.ToString());
                    // Kb turns the byte length into a KB string, for example 1536 bytes becomes
                    // "1.5 KB".
                    item.SubItems.Add(Kb(new FileInfo(p).Length));
                    item.Tag = p;
                    item.ToolTipText = p;
                    lv.Items.Add(item);
                }
                catch (Exception ex)
                {
                    lblStatus.Text = Path.GetFileName(p) + " 无法读取（可能已加密）：" + ex.Message;
                }
            }
        }

        void RemoveClick(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lv.SelectedItems)
                lv.Items.Remove(item);
            // Closes the numbering gaps left by removal. Removing item 2 of 3 makes the former
            // item 3 show "2".
            Renumber();
        }

        /// <summary>
        /// Only the first selected item moves. At index 0 nothing happens.
        /// </summary>
        void UpClick(object sender, EventArgs e)
        {
            if (lv.SelectedItems.Count == 0) return;
            var item = lv.SelectedItems[0];
            int i = item.Index;
            if (i > 0)
            {
                // Removing and reinserting the same item moves it up one place, for example from
                // index 2 to index 1, and it stays the same object with the same Tag.
                lv.Items.RemoveAt(i);
                lv.Items.Insert(i - 1, item);
                Renumber();
            }
        }

        void DownClick(object sender, EventArgs e)
        {
            if (lv.SelectedItems.Count == 0) return;
            var item = lv.SelectedItems[0];
            int i = item.Index;
            // The last index is Count-1, so the bottom item does not move.
            if (i < lv.Items.Count - 1)
            {
                lv.Items.RemoveAt(i);
                lv.Items.Insert(i + 1, item);
                Renumber();
            }
        }

        /// <summary>
        /// Rewrites only the position text. Tags and the other columns are left as they are.
        /// </summary>
        void Renumber()
        {
            for (int i = 0; i < lv.Items.Count; i++) lv.Items[i].Text = (i + 1).ToString();
        }

        void MergeClick(object sender, EventArgs e)
        {
            // Fewer than two files is rejected before any dialog opens.
            if (lv.Items.Count < 2) { lblStatus.Text = "请先添加至少 2 个 PDF。"; return; }
            using (var dlg = new SaveFileDialog { Filter = "PDF 文件 (*.pdf)|*.pdf", FileName = "合并结果.pdf" })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;
                try
                {
                    // Pages are copied into one new document, each source's pages in order, with
                    // the sources taken in list order. A 3-page file followed by a 2-page file
                    // gives 5 pages.
                    var output = new PdfSharp.Pdf.PdfDocument();
                    foreach (ListViewItem item in lv.Items)
                    {
                        // Each source is opened in Import mode, which PdfSharp requires before its
                        // pages can be added to another document. If any file fails, the catch
                        // below runs before Save, so no output file is written.
                        var src = PdfSharp.Pdf.IO.PdfReader.Open((string)item.Tag, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                        for (int i = 0; i < src.PageCount; i++)
                            output.AddPage(src.Pages[i]);
                    }
                    output.Save(dlg.FileName);
                    lblStatus.Text = "合并完成：" + dlg.FileName;
                }
                catch (Exception ex)
                {
                    // Any failure in reading, importing or saving ends up here as a single status
                    // line.
                    lblStatus.Text = "合并失败：" + ex.Message;
                }
            }
        }

        /// <summary>
        /// Only remembers the path. The file is not added to the list, and it is not opened until
        /// SplitClick runs.
        /// </summary>
        void SplitPickClick(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog { Filter = "PDF 文件 (*.pdf)|*.pdf", Title = "选择要拆分的 PDF" })
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    splitSource = dlg.FileName;
                    lblStatus.Text = "已选择：" + Path.GetFileName(dlg.FileName) + "，点\"拆分\"执行。";
                }
            }
        }

        void SplitClick(object sender, EventArgs e)
        {
            // The picked file takes precedence. Without one, the first selected list item is used;
            // with neither, the split stops with a prompt.
            string src = splitSource;
            if (src.Length == 0 && lv.SelectedItems.Count > 0) src = (string)lv.SelectedItems[0].Tag;
            if (src.Length == 0) { lblStatus.Text = "先选择要拆分的 PDF。"; return; }

            using (var dlg = new FolderBrowserDialog { Description = "选择输出文件夹（每页生成一个 PDF）" })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;
                try
                {
                    // Import mode lets each page be added to a new single-page document below.
                    var doc = PdfSharp.Pdf.IO.PdfReader.Open(src, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                    string baseName = Path.GetFileNameWithoutExtension(src);
                    int total = doc.PageCount;
                    for (int i = 0; i < total; i++)
                    {
                        var one = new PdfSharp.Pdf.PdfDocument();
                        one.AddPage(doc.Pages[i]);
                        // Output names use the source name plus a 1-based page number padded to
                        // three digits, so page 12 of "report.pdf" becomes "report_p012.pdf". Page
                        // 1000 and above get four digits. If a page fails, the files already
                        // written for earlier pages stay in the folder.
                        one.Save(Path.Combine(dlg.SelectedPath, baseName + "_p" + (i + 1).ToString("D3") + ".pdf"));
                    }
                    lblStatus.Text = "拆分完成：" + total + " 个文件在 " + dlg.SelectedPath;
                }
                catch (Exception ex)
                {
                    lblStatus.Text = "拆分失败：" + ex.Message;
                }
            }
        }

        /// <summary>
        /// Divides by 1024 and keeps at most one decimal place, so 1024 bytes gives "1 KB" and 100
        /// bytes gives "0.1 KB".
        /// </summary>
        string Kb(long b) { return (b / 1024.0).ToString("0.#") + " KB"; }

        static readonly Color COL_GREEN = Color.FromArgb(0, 145, 88);
        static readonly Color COL_PANEL = Color.FromArgb(245, 249, 246);
        static readonly Color COL_GRAY = Color.FromArgb(120, 130, 124);
    }

    // ---------------- 轻量自测 ----------------
    // 不依赖外部数据，PDF 用 PdfSharp 现场造：造 2 份不同页宽的 PDF → 合并 → 校验总页数＝各文件之和，
    // 且第 1 页的页宽是第一份的、后 2 页是第二份的；再拆出来逐页重开校验 = 1 页/个。
    // 拆分同样走逐页 AddPage → Save 的写法，测的就是工具真实走的那条路。

    public static class SelfTest
    {
        /// <summary>
        /// Run adds to these without clearing them, so a second Run in the same process reports
        /// totals that include the first.
        /// </summary>
        static int _pass = 0, _fail = 0;
        static List<string> _lines = new List<string>();

        /// <summary>
        /// 非 Windows 上 PdfSharp 找不到系统字体（如 Arial），用包里自带的字体兜底，MakePdf 才能写字。
        /// </summary>
        static SelfTest()
        {
            PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        /// <summary>
        /// Compares results as strings and records an "[ok]" or "[!!]" line with the expected and
        /// actual values. Number checks go through CheckInt, which compares the ToString values.
        /// </summary>
        static void Check(string name, string got, string want)
        {
            if (got == want)
            {
                _pass++;
                _lines.Add("  [ok] " + name);
            }
            else
            {
                _fail++;
                _lines.Add("  [!!] " + name + "  期望[" + want + "] 实际[" + got + "]");
            }
        }

        static void CheckInt(string name, int got, int want)
        {
            Check(name, got.ToString(), want.ToString());
        }

        /// <summary>造一份 N 页的 PDF：页宽由 widthPt 指定、页高 842pt，方便区分「这一页是哪份的」；
        /// 每页用 XFont 写上「Page k of N」。</summary>
        static string MakePdf(string path, int pages, double widthPt)
        {
            var d = new PdfSharp.Pdf.PdfDocument();
            for (int p = 1; p <= pages; p++)
            {
                var page = d.AddPage();
                // Only the width changes between generated files, with the height fixed at 842
                // points. That lets the merged pages be traced back to their source by width
                // alone.
                page.Width = PdfSharp.Drawing.XUnit.FromPoint(widthPt);
                page.Height = PdfSharp.Drawing.XUnit.FromPoint(842);
                using (var g = PdfSharp.Drawing.XGraphics.FromPdfPage(page))
                {
                    // On platforms without Arial, this font comes from the fallback resolver that
                    // the static constructor sets up before Run can execute.
                    var font = new PdfSharp.Drawing.XFont("Arial", 24);
                    g.DrawString("Page " + p + " of " + pages, font, PdfSharp.Drawing.XBrushes.Black,
                                 new PdfSharp.Drawing.XPoint(60, 200));
                }
            }
            d.Save(path);
            return path;
        }

        public static int Run(string dir)
        {
            // A null or empty dir, which Main passes when no second argument is given, falls back
            // to a fixed folder under the temp path.
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "greentool-pdf-selftest");
            try
            {
                // Removes files from an earlier run so that the file count checked later only sees
                // this run's output. A failed delete is ignored, and CreateDirectory then succeeds
                // on the existing folder.
                if (Directory.Exists(dir)) { try { Directory.Delete(dir, true); } catch { } }
                Directory.CreateDirectory(dir);
                _lines.Add("PDF 处理 自测（" + dir + "）");

                // a.pdf has 3 pages that are 595 pt wide and b.pdf has 2 pages that are 612 pt
                // wide, so a correct merge has 5 pages.
                string fileA = MakePdf(Path.Combine(dir, "a.pdf"), 3, 595);   // A4 3 页
                string fileB = MakePdf(Path.Combine(dir, "b.pdf"), 2, 612);   // Letter 2 页（页宽不同，易于区分）
                Check("造好 3 页的 a.pdf", File.Exists(fileA) ? "在" : "不在", "在");
                Check("造好 2 页的 b.pdf", File.Exists(fileB) ? "在" : "不在", "在");

                // 直接调用和工具本体同一套 PDF 库做合并
                var outDoc = new PdfSharp.Pdf.PdfDocument();
                var srcA = PdfSharp.Pdf.IO.PdfReader.Open(fileA, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                var srcB = PdfSharp.Pdf.IO.PdfReader.Open(fileB, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                CheckInt("读进来的 a.pdf 是 3 页", srcA.PageCount, 3);
                CheckInt("读进来的 b.pdf 是 2 页", srcB.PageCount, 2);
                // Uses the same AddPage loop as MergeClick. Indexes 0–2 come from a.pdf and
                // indexes 3–4 come from b.pdf.
                for (int i = 0; i < srcA.PageCount; i++) outDoc.AddPage(srcA.Pages[i]);
                for (int i = 0; i < srcB.PageCount; i++) outDoc.AddPage(srcB.Pages[i]);
                CheckInt("内存里合并后 5 页", outDoc.PageCount, 5);

                string merged = Path.Combine(dir, "merged.pdf");
                outDoc.Save(merged);
                outDoc.Close();
                // A file of 1000 bytes or less counts as too small, a rough check that the pages
                // were really written.
                Check("合并结果写了盘", new FileInfo(merged).Length > 1000 ? "合理" : "太小", "合理");

                var reread = PdfSharp.Pdf.IO.PdfReader.Open(merged, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                CheckInt("重新打开 merged.pdf 仍是 5 页", reread.PageCount, 5);
                // Widths are rounded to whole points before the string comparison. Page 1 must be
                // 595 wide, and pages 4 and 5 must be 612 wide.
                Check("第 1 页保留 a 的页宽 595", System.Math.Round(reread.Pages[0].Width.Point).ToString(), "595");
                Check("第 4 页是 b 的第 1 页（宽 612）", System.Math.Round(reread.Pages[3].Width.Point).ToString(), "612");
                Check("第 5 页是 b 的第 2 页（宽 612）", System.Math.Round(reread.Pages[4].Width.Point).ToString(), "612");

                // 拆分：把刚合并好的 5 页拆成 5 个单页文件，确认文件数 = 页数；每个单页文件本身只有 1 页
                string splitDir = Path.Combine(dir, "split");
                Directory.CreateDirectory(splitDir);
                int splitOnePageError = 0;
                // Follows SplitClick's per-page AddPage-then-Save path, with simpler names (p1.pdf
                // to p5.pdf). Each output is reopened to confirm it has exactly one page.
                for (int i = 0; i < reread.PageCount; i++)
                {
                    var one = new PdfSharp.Pdf.PdfDocument();
                    one.AddPage(reread.Pages[i]);
                    string f = Path.Combine(splitDir, "p" + (i + 1) + ".pdf");
                    one.Save(f);
                    one.Close();
                    var chk = PdfSharp.Pdf.IO.PdfReader.Open(f, PdfSharp.Pdf.IO.PdfDocumentOpenMode.InformationOnly);
                    if (chk.PageCount != 1) splitOnePageError++;
                    chk.Close();
                }
                // Counts every PDF in the split folder. Because the whole folder was deleted at
                // the start, only this run's five files should be there.
                CheckInt("拆出 5 个单页文件", Directory.GetFiles(splitDir, "*.pdf").Length, 5);
                CheckInt("每个拆出来的文件都是 1 页", splitOnePageError, 0);
                reread.Close();

                // 损坏/空文件：PdfReader.Open 对一个 0 字节文件下手时应当抛异常（被 UI 的 AddFiles 接住写进状态栏），
                // 而不是悄悄当成一份 0 页的成功文件
                string emptyFile = Path.Combine(dir, "empty.pdf");
                // A zero-byte file stands for a damaged PDF. Opening it is expected to throw, just
                // as AddFiles expects for files it cannot read.
                File.WriteAllBytes(emptyFile, new byte[0]);
                bool threw = false;
                try
                {
                    var bad = PdfSharp.Pdf.IO.PdfReader.Open(emptyFile, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                    bad.Close();
                }
                catch { threw = true; }
                Check("空文件打开会抛异常（不静默当成功）", threw ? "抛了" : "没抛", "抛了");
            }
            catch (Exception ex)
            {
                // An unexpected exception counts as one failure, and the checks after it in the
                // try block are skipped.
                _fail++;
                _lines.Add("  [!!] 自测中途异常：" + ex.GetType().Name + " " + ex.Message);
            }

            _lines.Add("");
            if (_fail == 0)
                _lines.Add("结果：共 " + (_pass + _fail) + " 项，全部通过 ✓");
            else
                _lines.Add("结果：共 " + (_pass + _fail) + " 项，通过 " + _pass + "，失败 " + _fail + " ✗");

            string report = string.Join("\r\n", _lines.ToArray());
            // The report goes to the current working directory as UTF-8 with a byte-order mark; a
            // failed write is ignored. The return value, 0 when nothing failed and 1 otherwise,
            // becomes the process exit code through Main.
            try { File.WriteAllText(Path.Combine(Directory.GetCurrentDirectory(), "selftest-pdf.txt"), report, new System.Text.UTF8Encoding(true)); } catch { }
            return _fail == 0 ? 0 : 1;
        }
    }

    // ---------------- Program 入口 ----------------

    static class Program
    {
        /// <summary>
        /// WinForms file dialogs and drag-and-drop need a single-threaded apartment on the UI
        /// thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The optional second argument is the test folder. Environment.Exit ends the process,
            // so the form is never created in self-test mode.
            if (args != null && args.Length >= 1 && args[0] == "--selftest")
            {
                int rc = SelfTest.Run(args.Length >= 2 ? args[1] : null);
                Environment.Exit(rc);
            }
            // Both settings must be applied before the first form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new PdfToolForm());
        }

        /// <summary>转调 SelfTest.Run，返回其结果码</summary>
        public static int RunSelfTest(string dir) { return SelfTest.Run(dir); }
    }
}

namespace PdfSharp
{
    /// <summary>
    /// Provides conversion methods for PdfSharp.PageSize which represents an enumeration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class PageSizeConverter
    {
        /// <summary>
        /// Converts a PageSize to a Size in Point unit. Undefined is invalid.
        /// </summary>
        public static PdfSharp.Drawing.XSize ToSize(PageSize value)
        {
            // Returns width and height in points, the width listed first. Ledger and Crown are the
            // only entries wider than tall, and STMT and Statement share one size. A4 here
            // (595×842) and Letter's width (612) match the values SelfTest generates and checks.
            switch (value)
            {
                case PageSize.A0: return new PdfSharp.Drawing.XSize(2384d, 3370d);
                case PageSize.A1: return new PdfSharp.Drawing.XSize(1684d, 2384d);
                case PageSize.A2: return new PdfSharp.Drawing.XSize(1191d, 1684d);
                case PageSize.A3: return new PdfSharp.Drawing.XSize(842d, 1191d);
                case PageSize.A4: return new PdfSharp.Drawing.XSize(595d, 842d);
                case PageSize.A5: return new PdfSharp.Drawing.XSize(420d, 595d);

                case PageSize.RA0: return new PdfSharp.Drawing.XSize(2438d, 3458d);
                case PageSize.RA1: return new PdfSharp.Drawing.XSize(1729d, 2438d);
                case PageSize.RA2: return new PdfSharp.Drawing.XSize(1219d, 1729d);
                case PageSize.RA3: return new PdfSharp.Drawing.XSize(865d, 1219d);
                case PageSize.RA4: return new PdfSharp.Drawing.XSize(609d, 865d);
                case PageSize.RA5: return new PdfSharp.Drawing.XSize(433d, 609d);

                case PageSize.B0: return new PdfSharp.Drawing.XSize(2835d, 4008d);
                case PageSize.B1: return new PdfSharp.Drawing.XSize(2004d, 2835d);
                case PageSize.B2: return new PdfSharp.Drawing.XSize(1417d, 2004d);
                case PageSize.B3: return new PdfSharp.Drawing.XSize(1001d, 1417d);
                case PageSize.B4: return new PdfSharp.Drawing.XSize(709d, 1001d);
                case PageSize.B5: return new PdfSharp.Drawing.XSize(499d, 709d);

                case PageSize.Quarto: return new PdfSharp.Drawing.XSize(576d, 720d);
                case PageSize.Foolscap: return new PdfSharp.Drawing.XSize(576d, 936d);
                case PageSize.Executive: return new PdfSharp.Drawing.XSize(540d, 720d);
                case PageSize.GovernmentLetter: return new PdfSharp.Drawing.XSize(576d, 756d);

                case PageSize.Letter: return new PdfSharp.Drawing.XSize(612d, 792d);
                case PageSize.Legal: return new PdfSharp.Drawing.XSize(612d, 1008d);
                case PageSize.Ledger: return new PdfSharp.Drawing.XSize(1224d, 792d);
                case PageSize.Tabloid: return new PdfSharp.Drawing.XSize(792d, 1224d);

                case PageSize.Post: return new PdfSharp.Drawing.XSize(1126d, 1386d);
                case PageSize.Crown: return new PdfSharp.Drawing.XSize(1440d, 1080d);
                case PageSize.LargePost: return new PdfSharp.Drawing.XSize(1188d, 1512d);
                case PageSize.Demy: return new PdfSharp.Drawing.XSize(1260d, 1584d);
                case PageSize.Medium: return new PdfSharp.Drawing.XSize(1296d, 1656d);
                case PageSize.Royal: return new PdfSharp.Drawing.XSize(1440d, 1800d);
                case PageSize.Elephant: return new PdfSharp.Drawing.XSize(1565d, 2016d);
                case PageSize.DoubleDemy: return new PdfSharp.Drawing.XSize(1692d, 2520d);
                case PageSize.QuadDemy: return new PdfSharp.Drawing.XSize(2520d, 3240d);

                case PageSize.STMT: return new PdfSharp.Drawing.XSize(396d, 612d);
                case PageSize.Folio: return new PdfSharp.Drawing.XSize(612d, 936d);
                case PageSize.Statement: return new PdfSharp.Drawing.XSize(396d, 612d);
                case PageSize.Size10x14: return new PdfSharp.Drawing.XSize(720d, 1008d);

                // Any value without a case, including an undefined one, throws ArgumentException
                // naming the value parameter instead of returning a default size.
                default: throw new System.ArgumentException("Invalid PageSize.", "value");
            }
        }
    }
}
