// Stand-in for Excel, which the report drives through ExcelX.ExcelLib.ExcelAgent: it keeps the cells
// written to each sheet and saves them as a text file, a block per sheet, tab-separated.
namespace ExcelX.ExcelLib {
	public class ExcelAgent {
		/// <summary>
		/// The running Excel application; here the agent itself stands in for it.
		/// </summary>
		public object _app;
		private System.Collections.Generic.Dictionary < string, System.Collections.Generic.List < System.Collections.Generic.List < string > > > sheets =
			new System.Collections.Generic.Dictionary < string, System.Collections.Generic.List < System.Collections.Generic.List < string > > > ();
		public ExcelAgent(System.Collections.Generic.Dictionary < string, object > dicParamater) {
			this._app = this;
		}
		/// <summary>
		/// Writes a value into a cell of a sheet; rows and columns count from 1, as in Excel.
		/// </summary>
		public void SetCellValue(string sheet, int row, int column, object value) {
			if (!this.sheets.ContainsKey(sheet)) {
				this.sheets[sheet] = new System.Collections.Generic.List < System.Collections.Generic.List < string > > ();
			}
			System.Collections.Generic.List < System.Collections.Generic.List < string > > rows = this.sheets[sheet];
			while (rows.Count < row) {
				rows.Add(new System.Collections.Generic.List < string > ());
			}
			while (rows[row - 1].Count < column) {
				rows[row - 1].Add("");
			}
			rows[row - 1][column - 1] = System.Convert.ToString(value);
		}
		/// <summary>
		/// Saves the workbook as fileName.txt: for each sheet its name in brackets, then its rows.
		/// </summary>
		public void Save(string fileName) {
			using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fileName + ".txt")) {
				foreach (string sheet in this.sheets.Keys) {
					writer.WriteLine("[" + sheet + "]");
					foreach (System.Collections.Generic.List < string > cells in this.sheets[sheet]) {
						writer.WriteLine(string.Join("\t", cells));
					}
					writer.WriteLine();
				}
			}
		}
	}
}
