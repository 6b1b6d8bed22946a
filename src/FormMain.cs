/*
 * Reads a CSV file of people and writes an Excel workbook through EPPlus that charts each lifespan
 * as a band of year columns. After the user picks a file, the click handler runs three steps in a
 * fixed order: parse the lines, sort by birth year, then build and save the sheet. Each step reads
 * fields the previous one set. Each row holds the name with its years, the relationship, then
 * birth and death years placed relative to the earliest birth year. Rows whose relationship
 * contains "SELF" are bolded and filled differently, and any exception along the way is shown in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace ContemporariesSheet
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Filled in file order by PopulateContempList and cleared at the start of each load, so a
        /// second file replaces the first.
        /// </summary>
        private readonly List<Contemporary> contemporaries = new List<Contemporary>();
        private List<Contemporary> contemporariesOrderedByBirthYear = new List<Contemporary>();

        /// <summary>
        /// Set by OrderListByBirthYear and read by ConstructSheet as the year that maps to column
        /// 3.
        /// </summary>
        private int earliestBirthYear;

        ExcelWorksheet contemporaryWorksheet;

        /// <summary>
        /// Columns 1 and 2 hold the text, which is why the timeline begins at column 3.
        /// </summary>
        private int FULLNAME_COL = 1;
        private int RELATIONSHIP_COL = 2;

        public FormMain()
        {
            InitializeComponent();
        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            // Anything other than OK, such as Cancel, leaves the form unchanged.
            DialogResult result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                String fileName = openFileDialog.FileName;

                // A file that can't be read or written, or an empty or malformed CSV, is reported.
                try
                {
                    var fileContents = File.ReadAllLines(fileName).ToList();
                    PopulateContempList(fileContents);
                    OrderListByBirthYear();
                    ConstructSheet(fileName);
                    // Reached only if parsing, sorting and saving all succeed.
                    MessageBox.Show("done!");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

        }

        private void PopulateContempList(List<string> fileContents)
        {
            contemporaries.Clear();

            foreach (var line in fileContents)
            {
                var contemp = new Contemporary();
                // Every line is parsed, including a header line if the file has one; a line with
                // fewer than four fields throws IndexOutOfRangeException, and a non-numeric year
                // throws FormatException; fields after the fourth are ignored.
                var parts = line.Split(',');

                contemp.FullName = parts[0];
                contemp.Relationship = parts[1];
                contemp.BirthYear = Convert.ToInt32(parts[2]);
                contemp.DeathYear = Convert.ToInt32(parts[3]);

                contemporaries.Add(contemp);
            }
        }

        private void OrderListByBirthYear()
        {
            // OrderBy is a stable sort, so people born in the same year keep their file order.
            contemporariesOrderedByBirthYear = contemporaries
                .OrderBy(contemp => contemp.BirthYear).ToList();

            // The first entry after sorting has the smallest birth year; an empty file makes this
            // index throw, which the click handler reports.
            var earliestContemporary = contemporariesOrderedByBirthYear[0];

            earliestBirthYear = earliestContemporary.BirthYear;
        }

        private void ConstructSheet(string filename)
        {
            int row = 0;

            //figure out construct filename, strip off the .csv first
            string tempStoragePath = @"C:\Contemporaries\";
            Directory.CreateDirectory(tempStoragePath);
   
            // Drops the last four characters, the ".csv" extension, so "C:\data\family.csv"
            // becomes "C:\data\family".
            string name = filename.Substring(0, filename.Length-4);
            name = StripDriveAndFolders(name);            

            name = $"{tempStoragePath}{name}";
            
            // Continuing the example, the output path is "C:\Contemporaries\family.xlsx".
            string fileName = $"{name}.xlsx";
            FileInfo excelFile = new FileInfo(tempStoragePath + "placeholder");
                     
            using (ExcelPackage excel = new ExcelPackage(excelFile))
            {
                contemporaryWorksheet = excel.Workbook.Worksheets.Add("Contemporaries");

                foreach (var contemp in contemporariesOrderedByBirthYear)
                {
                    // EPPlus rows are 1-based, so the first person lands in row 1.
                    row++;

                    // One column per year: with the earliest birth 1900, someone born 1910 who
                    // died 1950 starts at column 13 and stops at column 53.
                    int startDrawingColumn = (contemp.BirthYear - earliestBirthYear) + 3;
                    int stopDrawingColumn = startDrawingColumn + (contemp.DeathYear - contemp.BirthYear);

                    using (var cell = contemporaryWorksheet.Cells[row, FULLNAME_COL])
                    {
                        cell.Value = $"{contemp.FullName} ({contemp.BirthYear}-{contemp.DeathYear})";
                        cell.Style.WrapText = false;
                        cell.Style.Font.Size = 12;
                       
                        //mark self here
                        if (contemp.Relationship.ToUpper().Contains("SELF"))
                        {
                            cell.Style.Font.Bold = true;
                        }
                    }

                    using (var cell = contemporaryWorksheet.Cells[row, RELATIONSHIP_COL])
                    {
                        cell.Value = contemp.Relationship;
                        cell.Style.WrapText = false;
                        cell.Style.Font.Size = 12;
                        
                        //mark self here
                        if (contemp.Relationship.ToUpper().Contains("SELF"))
                        {
                            cell.Style.Font.Bold = true;
                            // The relationship text is replaced by a dash for the self row,
                            // leaving only bold formatting on the name.
                            cell.Value = "--";
                        }
                    }

                    using (var cell = contemporaryWorksheet.Cells[row, startDrawingColumn])
                    {
                        cell.Value = contemp.BirthYear;

                        cell.Style.WrapText = false;
                        cell.Style.Font.Size = 12;

                        //mark self here
                        if (contemp.Relationship.ToUpper().Contains("SELF"))
                        {
                            cell.Style.Font.Bold = true;
                        }
                    }

                    using (var cell = contemporaryWorksheet.Cells[row, stopDrawingColumn])
                    {
                        cell.Value = contemp.DeathYear;
                        
                        cell.Style.WrapText = false;
                        cell.Style.Font.Size = 12;

                        //mark self here
                        if (contemp.Relationship.ToUpper().Contains("SELF"))
                        {
                            cell.Style.Font.Bold = true;
                        }
                    }

                    // Fills only the years strictly between birth and death; the birth and death
                    // cells keep their year values. An infant (death in the birth year or the next)
                    // has no year between and gets no fill.
                    if (stopDrawingColumn - startDrawingColumn > 1)
                    {
                        // For births in 1910 and deaths in 1912 the start is 13 and the stop 15,
                        // so only column 14 is filled.
                        using (var cell = contemporaryWorksheet.Cells[row, startDrawingColumn + 1, row, stopDrawingColumn - 1])
                        {
                            if (contemp.Relationship.ToUpper().Contains("SELF"))
                            {
                                //mark self here 
                                cell.Style.Font.Bold = true;
                                cell.Style.Fill.PatternType = ExcelFillStyle.DarkVertical;
                                cell.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(242, 178, 17));
                            }
                            else
                            {
                                cell.Style.Fill.PatternType = ExcelFillStyle.LightHorizontal;
                                cell.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.ForestGreen);
                            }
                        }
                    }
                }

                //freeze first column; there is no header row
                contemporaryWorksheet.View.FreezePanes(1, 2);

                //resize columns
                contemporaryWorksheet.Cells.AutoFitColumns();

                //take care of overwrite

                if (File.Exists(fileName))
                {
                    // An existing workbook with the same name in the output folder is replaced.
                    File.Delete(fileName);
                }

                Stream stream = File.Create(fileName);

                excel.SaveAs(stream);
                stream.Close();

                excel.Save();
            }   

        }

        /// <summary>
        /// Returns the text after the last directory separator ('\' on Windows), or the whole
        /// string if none.
        /// </summary>
        private string StripDriveAndFolders(string fileName)
        {
            // Remove drive and folders
            int lastSeparator = fileName.LastIndexOf(Path.DirectorySeparatorChar);
            // For "C:\data\family" the last separator is at index 7, giving "family".
            return fileName.Substring(lastSeparator + 1);
        }

    }
}
