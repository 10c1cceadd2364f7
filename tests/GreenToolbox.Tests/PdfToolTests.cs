/*
 * Drives the PDF tool form from a test project that reaches it through an extern alias, which also
 * keeps the project's own PdfSharp.PageSizeConverter apart from the PdfSharp library types. Each
 * PdfToolFormTests instance gets its own temp folder and a shown DropForm, and xUnit disposes both
 * after every test, so tests share no files or window state. Files enter through the form's drop
 * handler, and results are read back from its single ListView, its last Label and its buttons
 * found by caption. Input PDFs are made with PdfSharp at a chosen page count and page width in
 * points.
 */
extern alias GreenToolbox;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp;
using Xunit;
using PdfToolForm = GreenToolbox::GreenToolbox.PdfToolForm;
using ProjectPageSizeConverter = GreenToolbox::PdfSharp.PageSizeConverter;

namespace GreenToolbox.Tests
{
    /// <summary>Hands files to the form through its own drop handling, as a file drop from the desktop does.</summary>
    class DropForm : PdfToolForm
    {
        public void Drop(params string[] files)
        {
            // Calls OnDragDrop directly with a FileDrop data object at position 0,0, so no real
            // drag source or mouse input is needed.
            OnDragDrop(new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }
    }

    public class PdfToolFormTests : IDisposable
    {
        /// <summary>
        /// The "N" Guid format gives 32 hex digits without hyphens, so each test instance has its
        /// own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "greentool-pdf-tests-" + Guid.NewGuid().ToString("N"));
        readonly DropForm form = new DropForm();

        public PdfToolFormTests()
        {
            Directory.CreateDirectory(dir);
            form.Show();
        }

        public void Dispose()
        {
            // The form is disposed before the recursive delete, which also removes subfolders such
            // as folder.pdf.
            form.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Single throws if the form ever holds more than one ListView, so every list check also
        /// pins that layout.
        /// </summary>
        ListView List { get { return form.Controls.OfType<ListView>().Single(); } }
        /// <summary>
        /// Depends on the status label being the last Label in control order.
        /// </summary>
        string Status { get { return form.Controls.OfType<Label>().Last().Text; } }
        void Click(string text) { form.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick(); }
        /// <summary>
        /// Joins column 0 with SubItems[1], e.g. "1 a.pdf" for the first row.
        /// </summary>
        string[] Rows { get { return List.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray(); } }

        string MakePdf(string name, int pages, double widthPt)
        {
            var doc = new PdfSharp.Pdf.PdfDocument();
            for (int p = 0; p < pages; p++) doc.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(widthPt);
            string path = Path.Combine(dir, name);
            doc.Save(path);
            return path;
        }

        void Select(int index)
        {
            // Clearing first leaves exactly one selected row for the next button click.
            List.SelectedItems.Clear();
            List.Items[index].Selected = true;
        }

        [Fact]
        public void Start_OpensWindowWithListAndSevenButtons()
        {
            Assert.Equal("PDF 处理 - 绿色工具箱", form.Text);
            Assert.Single(form.Controls.OfType<ListView>());
            Assert.Equal(7, form.Controls.OfType<Button>().Count());
        }

        [Fact]
        public void AddFiles_ListsReadablePdfsAndSkipsTheRest()
        {
            string a = MakePdf("a.pdf", 3, 595), b = MakePdf("b.PDF", 2, 612);
            string txt = Path.Combine(dir, "note.txt");
            File.WriteAllText(txt, "x");
            string bad = Path.Combine(dir, "bad.pdf");
            File.WriteAllBytes(bad, new byte[0]);
            // A directory with a .pdf name checks that the extension alone does not admit an
            // entry.
            Directory.CreateDirectory(Path.Combine(dir, "folder.pdf"));

            // Only a and b should be listed, in drop order, out of a mix of wrong extension,
            // directory, missing file, empty file and upper-case extension.
            form.Drop(a, txt, Path.Combine(dir, "folder.pdf"), Path.Combine(dir, "missing.pdf"), bad, b);

            Assert.Equal(new[] { "1 a.pdf", "2 b.PDF" }, Rows);
            Assert.Equal(new[] { "3", "2" }, List.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
            Assert.EndsWith(" KB", List.Items[0].SubItems[3].Text);
            // Each row's Tag holds the full path of the file it lists.
            Assert.Equal(new[] { a, b }, List.Items.Cast<ListViewItem>().Select(i => (string)i.Tag));
            Assert.StartsWith("bad.pdf 无法读取", Status);
        }

        [Fact]
        public void Remove_KeepsOrderAndRenumbers()
        {
            form.Drop(MakePdf("a.pdf", 1, 595), MakePdf("b.pdf", 1, 595), MakePdf("c.pdf", 1, 595));
            Select(0);
            Click("移除选中");
            Assert.Equal(new[] { "1 b.pdf", "2 c.pdf" }, Rows);
        }

        [Fact]
        public void MoveUpAndDown_ReorderAndStopAtTheEnds()
        {
            form.Drop(MakePdf("a.pdf", 1, 595), MakePdf("b.pdf", 1, 595), MakePdf("c.pdf", 1, 595));
            // From a,b,c: moving c up gives a,c,b, then moving a down gives c,a,b, and moving the
            // first row up or the last row down changes nothing.
            Select(2);
            Click("上移");
            Assert.Equal(new[] { "1 a.pdf", "2 c.pdf", "3 b.pdf" }, Rows);
            Select(0);
            Click("下移");
            Assert.Equal(new[] { "1 c.pdf", "2 a.pdf", "3 b.pdf" }, Rows);
            Select(0);
            Click("上移");
            Select(2);
            Click("下移");
            Assert.Equal(new[] { "1 c.pdf", "2 a.pdf", "3 b.pdf" }, Rows);
        }

        [Fact]
        public void Merge_WithOneRow_AsksForTwo()
        {
            form.Drop(MakePdf("a.pdf", 1, 595));
            Click("① 合并为一个 PDF");
            Assert.Equal("请先添加至少 2 个 PDF。", Status);
        }

        [Fact]
        public void Split_WithNothingChosen_AsksForAFile()
        {
            form.Drop(MakePdf("a.pdf", 1, 595));
            Click("② 拆分上方选中的 PDF");
            Assert.Equal("先选择要拆分的 PDF。", Status);
        }
    }

    public class PageSizeConverterTests
    {
        [Fact]
        public void ToSize_GivesPointsAndRejectsUnlistedValues()
        {
            var a4 = ProjectPageSizeConverter.ToSize(PageSize.A4);
            Assert.Equal(new[] { 595d, 842d }, new[] { a4.Width, a4.Height });
            var ledger = ProjectPageSizeConverter.ToSize(PageSize.Ledger);
            // Ledger comes back landscape, width 1224 and height 792 points.
            Assert.Equal(new[] { 1224d, 792d }, new[] { ledger.Width, ledger.Height });
            // Zero is no listed PageSize value, so ToSize rejects it.
            Assert.Throws<ArgumentException>(() => ProjectPageSizeConverter.ToSize((PageSize)0));
        }
    }

    public class SelfTestTests
    {
        [Fact]
        public void SelfTestCommand_PassesAndWritesSplitPages()
        {
            string dir = Path.Combine(Path.GetTempPath(), "greentool-pdf-selftest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GreenToolbox.exe");
                // Paths are quoted so spaces survive, and the child process runs with the temp
                // folder as its working directory.
                var start = new ProcessStartInfo("mono", "\"" + exe + "\" --selftest \"" + Path.Combine(dir, "work") + "\"")
                    { WorkingDirectory = dir, UseShellExecute = false };
                using (var p = Process.Start(start))
                {
                    p.WaitForExit();
                    Assert.Equal(0, p.ExitCode);
                }
                // The log is read from the working directory, and its last line must carry the
                // pass text.
                Assert.Contains("全部通过", File.ReadAllLines(Path.Combine(dir, "selftest-pdf.txt")).Last());
                // Names are sorted before comparing, since GetFiles gives no fixed order.
                Assert.Equal(new[] { "p1.pdf", "p2.pdf", "p3.pdf", "p4.pdf", "p5.pdf" },
                    Directory.GetFiles(Path.Combine(dir, "work", "split")).Select(Path.GetFileName).OrderBy(f => f));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
