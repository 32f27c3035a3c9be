namespace WPFExcelReport {
	/// <summary>
	/// The data of the screen LANDEVIO: the headers, lines, order lines and components that it reads,
	/// and the lines and requirements that it writes, through the report service.
	/// </summary>
	public class LANDEVIOData {
		public System.Data.OracleClient.OracleConnection OracleDB;
		public IntexReptServBLClient proxy;
		public INTEXDBC INTEXDBC;
		public ExcelX.ExcelLib.ExcelAgent exAgent;
		/// <summary>
		/// The interface map: per table, the values that the program fills in for the columns that an
		/// entered line does not carry.
		/// </summary>
		public System.Data.DataSet SetCAD;
		/// <summary>
		/// FSSTUELI_EXT holds the lines that the requirement converts take.
		/// </summary>
		public System.Data.DataSet SetExt;
		public string date = System.DateTime.Now.ToString("yyyyMMdd");
		private string userId;
		public LANDEVIOData(System.Data.OracleClient.OracleConnection OracleDB, IntexReptServBLClient proxy, string userId) {
			this.OracleDB = OracleDB;
			this.proxy = proxy;
			this.userId = userId;
			this.INTEXDBC = new INTEXDBC(proxy);
		}
		public LANDEVIOData(System.Collections.Generic.Dictionary < string, object > dicParamater) {
			this.exAgent = new ExcelX.ExcelLib.ExcelAgent(dicParamater);
		}
		public string Left(string str, int length) {
			return Helpers.Helper.Left(str, length);
		}
		/// <summary>
		/// Mode 1: the headers of the row's client whose article starts with the row's FSART. Mode 2: the
		/// headers of the client FSSMANDANT whose article starts with FSSART and that have a line holding
		/// the material FSSMART.
		/// </summary>
		public System.Data.DataSet GetFSList(System.Data.DataRow dwInput, int type) {
			System.Data.DataSet setReturn = new System.Data.DataSet();
			switch (type) {
				case 1:
					this.Fill(setReturn, "FSSTAMM", "SELECT * FROM FSSTAMM WHERE FSMANDANT = :FSMANDANT AND FSART LIKE :FSART",
						"FSMANDANT", dwInput["FSMANDANT"], "FSART", dwInput["FSART"] + "%");
					break;
				case 2:
					this.Fill(setReturn, "FSSTAMM", "SELECT * FROM FSSTAMM WHERE FSMANDANT = :FSSMANDANT AND FSART LIKE :FSSART"
						+ " AND EXISTS (SELECT 1 FROM FSSTUELI WHERE FSSMANDANT = FSMANDANT AND FSSART = FSART AND FSSVAR = FSVAR"
						+ " AND FSSMART = :FSSMART)",
						"FSSMANDANT", dwInput["FSSMANDANT"], "FSSART", dwInput["FSSART"] + "%", "FSSMART", dwInput["FSSMART"]);
					break;
			}
			return setReturn;
		}
		/// <summary>
		/// The header's lines (FSSTUELI) and the order lines of its article (ABPOS).
		/// </summary>
		public System.Data.DataSet GetData(System.Data.DataRow dwFSSTAMM) {
			System.Data.DataSet setReturn = new System.Data.DataSet();
			this.Fill(setReturn, "FSSTUELI", "SELECT * FROM FSSTUELI WHERE FSSMANDANT = :FSSMANDANT AND FSSART = :FSSART AND FSSVAR = :FSSVAR",
				"FSSMANDANT", dwFSSTAMM["FSMANDANT"], "FSSART", dwFSSTAMM["FSART"], "FSSVAR", dwFSSTAMM["FSVAR"]);
			this.FillABPOS(setReturn, dwFSSTAMM);
			return setReturn;
		}
		/// <summary>
		/// The order lines of the header's article, and the material's own FSSTAMM row, so that the
		/// component survives the SetProd.Clear() that follows.
		/// </summary>
		public System.Data.DataSet GetABData(System.Data.DataRow dwFSSTAMM, string material) {
			System.Data.DataSet setReturn = new System.Data.DataSet();
			this.FillABPOS(setReturn, dwFSSTAMM);
			this.FillFSSTAMM(setReturn, dwFSSTAMM["FSMANDANT"], this.Left(material + "                    ", 20));
			return setReturn;
		}
		/// <summary>
		/// The component as table FSSTAMM: "M" a fabric from WASTAMM, "T" a trim from FSSTAMM.
		/// </summary>
		public System.Data.DataSet GetSData(System.Data.DataRow dwInput, string type) {
			System.Data.DataSet setReturn = new System.Data.DataSet();
			switch (type) {
				case "M":
					this.Fill(setReturn, "FSSTAMM", "SELECT WAMANDANT AS FSMANDANT, WAART AS FSART, WAVAR AS FSVAR FROM WASTAMM"
						+ " WHERE WAMANDANT = :WAMANDANT AND WAART = :WAART",
						"WAMANDANT", dwInput["WAMANDANT"], "WAART", dwInput["WAART"]);
					break;
				case "T":
					this.FillFSSTAMM(setReturn, dwInput["FSMANDANT"], dwInput["FSART"]);
					break;
			}
			return setReturn;
		}
		/// <summary>
		/// One FSSTUELI row: the map's values, then every value that the line carries.
		/// </summary>
		public System.Data.DataSet Convert2FSSTUELI(System.Data.DataRow dwInput) {
			System.Data.DataSet setReturn = new System.Data.DataSet();
			System.Data.DataRow dwReturn = this.NewMapRow(setReturn, "FSSTUELI");
			foreach (System.Data.DataColumn dc in dwInput.Table.Columns) {
				if (dwInput[dc] != System.DBNull.Value) {
					dwReturn[dc.ColumnName] = dwInput[dc];
				}
			}
			return setReturn;
		}
		public System.Data.DataSet Convert2FDECKB(System.Data.DataRow dwABPOS) {
			return this.Convert2DECK(dwABPOS, "FDECK", "FD");
		}
		public System.Data.DataSet Convert2WDECK(System.Data.DataRow dwABPOS) {
			return this.Convert2DECK(dwABPOS, "WDECK", "WD");
		}
		/// <summary>
		/// A requirement row of the order line for each line in SetExt's FSSTUELI_EXT. FSSVERBR already
		/// holds the waste and the ×1000 scale, so the requirement stays ×1000.
		/// </summary>
		private System.Data.DataSet Convert2DECK(System.Data.DataRow dwABPOS, string tableName, string prefix) {
			System.Data.DataSet setReturn = new System.Data.DataSet();
			foreach (System.Data.DataRow dwFSSTUELI in this.SetExt.Tables["FSSTUELI_EXT"].Rows) {
				System.Data.DataRow dwReturn = this.NewMapRow(setReturn, tableName);
				dwReturn[prefix + "AUFKRS"] = dwABPOS["ABPAUFKRS"];
				dwReturn[prefix + "AUFLFD"] = dwABPOS["ABPAUFLFD"];
				dwReturn[prefix + "AUFPOS"] = dwABPOS["ABPAUFPOS"];
				dwReturn[prefix + "ART"] = dwFSSTUELI["FSSMART"];
				dwReturn[prefix + "VAR"] = dwFSSTUELI["FSSMVAR"];
				dwReturn[prefix + "FARBE"] = dwFSSTUELI["FSSMFARBE"];
				dwReturn[prefix + "GROE"] = dwFSSTUELI["FSSMGROE"];
				dwReturn[prefix + "MEEH"] = dwFSSTUELI["FSSVBME"];
				dwReturn[prefix + "BEDARF"] = (System.Convert.ToDouble(dwABPOS["ABPMENGE"]) * System.Convert.ToDouble(dwFSSTUELI["FSSVERBR"])).ToString();
				dwReturn[prefix + "NEUD"] = this.date;
			}
			return setReturn;
		}
		/// <summary>
		/// Adds a row holding the map's values for tableName to that table of setReturn, which it
		/// creates on first use.
		/// </summary>
		private System.Data.DataRow NewMapRow(System.Data.DataSet setReturn, string tableName) {
			if (!setReturn.Tables.Contains(tableName)) {
				setReturn.Tables.Add(this.SetCAD.Tables[tableName].Clone());
			}
			System.Data.DataTable tb = setReturn.Tables[tableName];
			tb.ImportRow(this.SetCAD.Tables[tableName].Rows[0]);
			return tb.Rows[tb.Rows.Count - 1];
		}
		private void FillABPOS(System.Data.DataSet setReturn, System.Data.DataRow dwFSSTAMM) {
			this.Fill(setReturn, "ABPOS", "SELECT * FROM ABPOS WHERE ABPMANDANT = :ABPMANDANT AND ABPART = :ABPART AND ABPVAR = :ABPVAR",
				"ABPMANDANT", dwFSSTAMM["FSMANDANT"], "ABPART", dwFSSTAMM["FSART"], "ABPVAR", dwFSSTAMM["FSVAR"]);
		}
		private void FillFSSTAMM(System.Data.DataSet setReturn, object mandant, object art) {
			this.Fill(setReturn, "FSSTAMM", "SELECT * FROM FSSTAMM WHERE FSMANDANT = :FSMANDANT AND FSART = :FSART",
				"FSMANDANT", mandant, "FSART", art);
		}
		private void Fill(System.Data.DataSet setReturn, string tableName, string sql, params object[] nameValues) {
			System.Data.DataTable tb = this.INTEXDBC.Query(sql, nameValues);
			tb.TableName = tableName;
			setReturn.Merge(tb);
		}
	}
}
