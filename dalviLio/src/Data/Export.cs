/*
 * Writes one or more DataTables to an Excel workbook file, and each dictionary key becomes a sheet
 * name. The ToXLS overloads build an .xls workbook with NPOI cell by cell. They can rename header
 * cells through columnNames and report progress from 0 to 100 through the ProgressReporter
 * callback. The ToXLSX overloads let EPPlus load each table in one call and then format date
 * columns. Every single-table overload wraps its table in a dictionary under the key "Data" and
 * passes it to the dictionary version.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.IO;

using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.SS.UserModel;

using OfficeOpenXml;

namespace dalviLio.Data
{
	public static class Export
    {
        /// <summary>
        /// Gets a percentage from 0 to 100 in state; ReportProgress always passes null as
        /// userState.
        /// </summary>
        public delegate void ProgressReporter(int state, object userState);

        /// <summary>
        /// Sheets are built in the dictionary's enumeration order. The file is opened only after
        /// every sheet is built, so an exception while building writes no file and leaves any
        /// existing file unchanged.
        /// </summary>
        public static void ToXLS(string fileName, Dictionary<string, DataTable> data, Dictionary<string, string> columnNames, ProgressReporter progressReporter)
        {
            // Runs before any workbook work, with the name of the assembly that called this
            // method; if it throws, nothing is built or written.
            dalviLio.Internal.Security.Test(Assembly.GetCallingAssembly().GetName().Name);

	        int progress = 0;
	        // Each table gets an equal share of 90 percent; with no tables, or with more than 90
	        // tables, the share is 0 so progress only moves at the fixed 5, 98 and 100 marks.
	        int part = data.Keys.Count == 0 ? 0 : 90 / data.Keys.Count;

	        HSSFWorkbook xlsDocument = new HSSFWorkbook();
	
	        DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
	        dsi.Company = "Example Company";
	        xlsDocument.DocumentSummaryInformation = dsi;

	        SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
	        si.Subject = "Export data";
	        xlsDocument.SummaryInformation = si;

	        progress += 5;
	        ReportProgress(progressReporter, progress);

	        foreach (string title in data.Keys)
	        {
		        DataTable dataTable = data[title];
		        int sheetNumber = 1;
		        // headerRow stays the header of the first sheet for this table, and it is the
		        // source copied onto every continuation sheet below.
		        HSSFSheet xlsSheet = (HSSFSheet)xlsDocument.CreateSheet(title);
		        HSSFRow headerRow = (HSSFRow)xlsSheet.CreateRow(0);

		        int columnIndex = 0;
		        foreach (DataColumn column in dataTable.Columns)
		        {
			        HSSFCell cell = (HSSFCell)headerRow.CreateCell(columnIndex);
			        cell.SetCellType(CellType.String);

			        // A mapped name changes only the header text, not the column lookup; a null
			        // columnNames keeps every original column name.
			        if (columnNames != null && columnNames.ContainsKey(column.ColumnName))
				        cell.SetCellValue(columnNames[column.ColumnName]);
			        else
				        cell.SetCellValue(column.ColumnName);

			        columnIndex++;
		        }

		        // Example for one table of 100 rows: part is 90, so part/10 is 9. The header step
		        // takes progress from 5 to 14. progressStep is 12, so rows 12, 24 … 96 add 9 each
		        // to reach 86. The closing step makes 95, followed by the fixed 98 and 100.
		        progress += part / 10;
		        ReportProgress(progressReporter, progress);

		        int rowCounter = 1;
		        int sheetRowIndex = 1;
		        // Dividing by 8 aims at about eight row updates per table, but there can be more:
		        // 15 rows give a step of 1 and fifteen updates. The running total can then pass
		        // 100 and is held at 100 by ReportProgress.
		        int progressStep = dataTable.Rows.Count / 8;
		        if (progressStep == 0)
			        progressStep = 1;

		        foreach (DataRow dataRow in dataTable.Rows)
		        {
			        // An .xls sheet has 65536 rows. Data rows 1 to 65535 fill sheet rows 1 to
			        // 65535 under the header. The data row where rowCounter reaches 65536 starts a
			        // new sheet, and the extra rowCounter++ moves the next split 65535 rows
			        // further, to 131072. Each sheet therefore holds one header plus 65535 data
			        // rows.
			        if (rowCounter % 65536 == 0)
			        {
				        // The full sheet is sized now because xlsSheet is about to point at the
				        // new sheet.
				        for (int i = 0; i < dataTable.Columns.Count; i++)
					        xlsSheet.AutoSizeColumn(i);

				        sheetNumber++;
				        // Continuation sheets append the counter to the title, for example "Data2"
				        // and then "Data3".
				        xlsSheet = (HSSFSheet)xlsDocument.CreateSheet(title + sheetNumber);
				        HSSFRow continuationHeaderRow = (HSSFRow)xlsSheet.CreateRow(0);

				        for (int j = 0; j < headerRow.LastCellNum; j++)
				        {
					        HSSFCell headerCell = (HSSFCell)continuationHeaderRow.CreateCell(j);
					        // Each header cell is copied with its style and text, so any
					        // columnNames renaming carries over to every continuation sheet.
					        headerCell.CellStyle = headerRow.GetCell(j).CellStyle;
					        headerCell.SetCellValue(headerRow.GetCell(j).RichStringCellValue);
				        }

				        sheetRowIndex = 1;
				        rowCounter++;
			        }

			        HSSFRow row = (HSSFRow)xlsSheet.CreateRow(sheetRowIndex);

			        for (int k = 0; k < dataTable.Columns.Count; k++)
			        {
				        HSSFCell dataCell = (HSSFCell)row.CreateCell(k);
				        // Nulls are written as empty strings, never as numeric zero or false, and
				        // continue skips the typed conversion.
				        if (dataRow[k] == DBNull.Value)
				        {
					        dataCell.SetCellValue("");
					        continue;
				        }

				        try
				        {
					        // The column's declared type picks the cell type. A value that Convert
					        // cannot turn into double or bool is written as its text by the catch
					        // below, so it does not stop the export.
					        if (DALHelper.IsNumeric(dataTable.Columns[k].DataType))
						        dataCell.SetCellValue(Convert.ToDouble(dataRow[k]));
                            else if (DALHelper.IsBoolean(dataTable.Columns[k].DataType))
                                dataCell.SetCellValue(Convert.ToBoolean(dataRow[k]));
					        else
                                dataCell.SetCellValue(dataRow[k].ToString());
				        }
				        catch (Exception)
				        {
					        dataCell.SetCellValue(dataRow[k].ToString());
				        }
			        }

			        if (rowCounter % progressStep == 0)
			        {
				        progress += part / 10;
				        ReportProgress(progressReporter, progress);
			        }

			        rowCounter++;
			        sheetRowIndex++;
		        }

		        progress += part / 10;
		        ReportProgress(progressReporter, progress);

		        // Auto-sizing is skipped for tables of 1000 rows or more, so such a table's last
		        // sheet keeps default widths; full sheets left behind at a split were already
		        // sized.
		        if (dataTable.Rows.Count < 1000)
			        for (int l = 0; l < dataTable.Columns.Count; l++)
				        xlsSheet.AutoSizeColumn(l);
	        }

	        ReportProgress(progressReporter, 98);

	        // FileMode.Create replaces any existing file; the using block disposes the stream even
	        // if Write throws.
	        using (FileStream stream = new FileStream(fileName, FileMode.Create))
	        {
		        xlsDocument.Write(stream);
		        stream.Close();
	        }

	        ReportProgress(progressReporter, 100);
        }

        /// <summary>
        /// The single table becomes a sheet named "Data".
        /// </summary>
        public static void ToXLS(string fileName, DataTable data, Dictionary<string, string> columnNames, ProgressReporter progressReporter)
        {
            Dictionary<string, DataTable> sources = new Dictionary<string, DataTable>();
            sources.Add("Data", data);
            ToXLS(fileName, sources, columnNames, progressReporter);
        }

        /// <summary>
        /// A null reporter means ReportProgress makes no callbacks, and null columnNames keeps the
        /// raw column names.
        /// </summary>
        public static void ToXLS(string fileName, DataTable data)
        { ToXLS(fileName, data, null, null); }

        public static void ToXLS(string fileName, DataTable data, Dictionary<string, string> columnNames)
        { ToXLS(fileName, data, columnNames, null); }

        #region EPPlus Export to Excel
        /// <summary>
        /// Exports datatable to Excel.
        /// </summary>
        /// <param name="fileName">Save to file.</param>
        /// <param name="data">Data to be exported.</param>
        /// <param name="printHeaders">Flag to write column names to first row.</param>
        public static void ToXLSX(string fileName, Dictionary<string, DataTable> data, bool printHeaders)
        {
            // Unlike ToXLS, this path has no sheet splitting, progress callback or header
            // renaming; it also makes no Security.Test call.
            using (ExcelPackage package = new ExcelPackage())
            {
                package.Workbook.Properties.Company = "Example Company";
                package.Workbook.Properties.Subject = "Export data";

                foreach (string title in data.Keys)
                {
                    //add the title:
                    ExcelWorksheet workSheet = package.Workbook.Worksheets.Add(title);
                    DataTable dataTable = data[title];
                    // With printHeaders true, row 1 holds the column names and data starts in row
                    // 2; with false, data starts in row 1.
                    workSheet.Cells["A1"].LoadFromDataTable(dataTable, printHeaders);
                    // col starts at 1 because EPPlus numbers columns from 1, so the first
                    // DataColumn maps to column A.
                    int col = 1;

                    foreach (DataColumn theColumn in dataTable.Columns)
                    {
                        // The format is set on the whole worksheet column, so it matches the
                        // DataColumn at the same position.
                        if (DALHelper.IsDateTime(theColumn.DataType))
                            workSheet.Column(col).Style.Numberformat.Format = "d.m.yyyy h:mm:ss";

                        col++;
                    }

                    // Fitting runs after the date format is set, so widths take the formatted date
                    // text into account.
                    workSheet.Cells.AutoFitColumns();
                }

                package.SaveAs(new FileInfo(fileName));
            }
        }

        /// <summary>
        /// Exports datatable to Excel.
        /// </summary>
        /// <param name="fileName">Save to file.</param>
        /// <param name="data">Data to be exported.</param>
        public static void ToXLSX(string fileName, Dictionary<string, DataTable> data)
        { ToXLSX(fileName, data, true); }

        /// <summary>
        /// Exports datatable to Excel.
        /// </summary>
        /// <param name="fileName">Save to file.</param>
        /// <param name="data">Data to be exported.</param>
        public static void ToXLSX(string fileName, DataTable data)
        {
            // Wrapped under the key "Data" and exported with headers through the two-argument
            // overload.
            Dictionary<string, DataTable> sdata = new Dictionary<string, DataTable>();
            sdata.Add("Data", data);
            ToXLSX(fileName, sdata);
        }
        #endregion

        #region ReportProgress
        private static void ReportProgress(ProgressReporter pr, int state)
        {
            if (pr != null)
            {
                // Clamps the value before the callback, so 149 is reported as 100 and a negative
                // value as 0.
                state = state < 0 ? 0 : state > 100 ? 100 : state;
                pr(state, null);
            }
        }
        #endregion
    }
}
