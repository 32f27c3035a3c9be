namespace WPFExcelReport {
	/// <summary>
	/// Reads and writes the database through the report service, each value a :NAME parameter.
	/// </summary>
	public class INTEXDBC {
		public IntexReptServBLClient proxy;
		public INTEXDBC(IntexReptServBLClient proxy) {
			this.proxy = proxy;
		}
		/// <summary>
		/// Runs sql with the parameters given as name, value, name, value and returns its first table.
		/// </summary>
		public System.Data.DataTable Query(string sql, params object[] nameValues) {
			System.Data.OracleClient.OracleCommand or1 = new System.Data.OracleClient.OracleCommand(sql);
			for (int i = 0; i < nameValues.Length; i += 2) {
				or1.Parameters.Add(new System.Data.OracleClient.OracleParameter((string) nameValues[i], nameValues[i + 1]));
			}
			System.Data.DataSet setReturn = this.proxy.Execute(or1);
			if (setReturn.Tables.Count == 0) return null;
			return setReturn.Tables[0];
		}
		public void SaveFSSTUELI(System.Data.DataRow dwData, string version) {
			this.Save("FSSTUELI", dwData);
		}
		public void SaveFDECK(System.Data.DataRow dwData, string version) {
			this.Save("FDECK", dwData);
		}
		public void SaveWDECK(System.Data.DataRow dwData, string version) {
			this.Save("WDECK", dwData);
		}
		/// <summary>
		/// Inserts the row into the table tableName, a parameter per column.
		/// </summary>
		public void Save(string tableName, System.Data.DataRow dwData) {
			string columns = "";
			string values = "";
			System.Collections.Generic.List < object > nameValues = new System.Collections.Generic.List < object > ();
			foreach (System.Data.DataColumn dc in dwData.Table.Columns) {
				columns += (columns == "" ? "" : ", ") + dc.ColumnName;
				values += (values == "" ? ":" : ", :") + dc.ColumnName;
				nameValues.Add(dc.ColumnName);
				nameValues.Add(dwData[dc]);
			}
			this.Query("INSERT INTO " + tableName + " (" + columns + ") VALUES (" + values + ")", nameValues.ToArray());
		}
	}
}
