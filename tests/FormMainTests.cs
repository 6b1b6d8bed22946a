/*
 * Tests that loading a CSV of name, role, birth year and death year builds a "Contemporaries"
 * worksheet. They call FormMain's private load steps through reflection, then read the workbook
 * back with EPPlus. Each test gets its own form, a fresh temporary CSV folder and a fixed workbook
 * path that both the constructor and Dispose delete, so every test starts without a workbook. Load
 * writes the lines and feeds them to the three steps in turn on that one form. The asserts then
 * check cell text, bold and fill patterns.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Xunit;

namespace ContemporariesSheet.Tests
{
    public class FormMainTests : IDisposable
    {
        private readonly string csvFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private const string Workbook = @"C:\Contemporaries\contemporaries-test.xlsx";
        private readonly FormMain form = new FormMain();

        public FormMainTests()
        {
            Directory.CreateDirectory(csvFolder);
            // Removing any workbook left from an earlier run lets BadFilesThrow's File.Exists
            // check show that a failed load wrote nothing.
            File.Delete(Workbook);
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(csvFolder, true);
            File.Delete(Workbook);
        }

        /// <summary>
        /// Writes the lines to contemporaries-test.csv and runs them through the form's own
        /// methods in the order btnLoadFile_Click calls them, on the one form as the program does.
        /// </summary>
        private void Load(params string[] lines)
        {
            string csv = Path.Combine(csvFolder, "contemporaries-test.csv");
            File.WriteAllLines(csv, lines);
            Call("PopulateContempList", File.ReadAllLines(csv).ToList());
            Call("OrderListByBirthYear");
            Call("ConstructSheet", csv);
        }

        private void Call(string method, params object[] args)
        {
            try
            {
                typeof(FormMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
            }
            catch (TargetInvocationException ex)
            {
                // Unwrapping the reflection wrapper lets Assert.Throws see the form's own
                // exception type, such as FormatException, instead of TargetInvocationException.
                throw ex.InnerException;
            }
        }

        [Fact]
        public void LoadWritesOneRowAPersonInBirthOrder()
        {
            Load("Ada Lovelace,friend,1815,1852",
                 "Me Myself,self,1820,1880",
                 "Baby,sister,1816,1816",
                 "Charles Babbage,mentor,1791,1871");

            using (var excel = new ExcelPackage(new FileInfo(Workbook)))
            {
                var cells = excel.Workbook.Worksheets["Contemporaries"].Cells;
                Assert.Equal("Charles Babbage (1791-1871)", cells[1, 1].Text);
                Assert.Equal("mentor", cells[1, 2].Text);
                Assert.Equal("1791", cells[1, 3].Text);
                // Year columns start at column 3 for the earliest birth year, so 1871 gives 1871 -
                // 1791 + 3 = 83, and Ada's 1815 lands at 27.
                Assert.Equal("1871", cells[1, 83].Text);
                Assert.Equal(ExcelFillStyle.LightHorizontal, cells[1, 50].Style.Fill.PatternType);
                Assert.False(cells[1, 1].Style.Font.Bold);

                Assert.Equal("Ada Lovelace (1815-1852)", cells[2, 1].Text);
                Assert.Equal("1815", cells[2, 27].Text);
                Assert.Equal("1852", cells[2, 64].Text);

                Assert.Equal("Baby (1816-1816)", cells[3, 1].Text);
                Assert.Equal("sister", cells[3, 2].Text);
                Assert.Equal("1816", cells[3, 28].Text);
                // Column 29 is the year 1817, after Baby's death year, so the row has no fill past
                // the last year.
                Assert.Equal(ExcelFillStyle.None, cells[3, 29].Style.Fill.PatternType);

                Assert.Equal("Me Myself (1820-1880)", cells[4, 1].Text);
                // The "self" row shows "--" instead of its role, is bold, and fills its life span
                // with a different pattern from the other rows.
                Assert.Equal("--", cells[4, 2].Text);
                Assert.Equal("1820", cells[4, 32].Text);
                Assert.Equal("1880", cells[4, 92].Text);
                Assert.True(cells[4, 1].Style.Font.Bold);
                Assert.True(cells[4, 32].Style.Font.Bold);
                Assert.Equal(ExcelFillStyle.DarkVertical, cells[4, 50].Style.Fill.PatternType);
                Assert.Equal("", cells[5, 1].Text);
            }
        }

        [Fact]
        public void SecondLoadReplacesTheWorkbook()
        {
            Load("Ada Lovelace,friend,1815,1852", "Charles Babbage,mentor,1791,1871");
            // The second load on the same form must not keep the first file's two people, so row 2
            // ends up empty.
            Load("Mary Shelley,friend,1797,1851");

            using (var excel = new ExcelPackage(new FileInfo(Workbook)))
            {
                var cells = excel.Workbook.Worksheets["Contemporaries"].Cells;
                Assert.Equal("Mary Shelley (1797-1851)", cells[1, 1].Text);
                Assert.Equal("", cells[2, 1].Text);
            }
        }

        [Fact]
        public void BadFilesThrow()
        {
            // An empty file fails before any workbook is written.
            Assert.Throws<ArgumentOutOfRangeException>(() => Load());
            Assert.False(File.Exists(Workbook));

            Assert.Throws<FormatException>(() => Load("Ada Lovelace,friend,eighteen,1852"));
        }
    }
}
