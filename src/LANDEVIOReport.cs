namespace WPFExcelReport {
	/// <summary>
	/// Writes the tables of dsSource into a workbook through exAgent and saves it in the program's folder.
	/// </summary>
	public class LANDEVIOReport {
		public System.Data.DataSet dsSource;
		public ExcelX.ExcelLib.ExcelAgent exAgent;
		public LANDEVIOReport(System.Collections.Generic.Dictionary < string, object > dicParamater) {
		}
		/// <summary>
		/// Every table that has rows becomes a sheet of its name: column names in the first row, then a
		/// row per data row.
		/// </summary>
		public void WriteExcelReport(string type) {
			foreach (System.Data.DataTable tb in this.dsSource.Tables) {
				if (tb.Rows.Count == 0) continue;
				for (int c = 0; c < tb.Columns.Count; c++) {
					this.exAgent.SetCellValue(tb.TableName, 1, c + 1, tb.Columns[c].ColumnName);
					for (int r = 0; r < tb.Rows.Count; r++) {
						this.exAgent.SetCellValue(tb.TableName, r + 2, c + 1, tb.Rows[r][c]);
					}
				}
			}
			this.exAgent.Save(System.IO.Path.Combine(ReflectionStudio.Core.PathHelper.ApplicationPath, "LANDEVIO"));
		}
	}
}
