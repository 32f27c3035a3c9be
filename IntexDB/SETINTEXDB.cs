namespace INTEX.DataBase {
	/// <summary>
	/// The tables that the screen reads and writes, with the columns that it uses. Every column is text;
	/// keys are fixed width as the screen pads them.
	/// </summary>
	public class SETINTEXDB : System.Data.DataSet {
		public System.Data.DataTable FSSTAMM {
			get {
				return this.Tables["FSSTAMM"];
			}
		}
		public System.Data.DataTable WASTAMM {
			get {
				return this.Tables["WASTAMM"];
			}
		}
		public System.Data.DataTable FSSTUELI {
			get {
				return this.Tables["FSSTUELI"];
			}
		}
		public System.Data.DataTable ABPOS {
			get {
				return this.Tables["ABPOS"];
			}
		}
		public SETINTEXDB() {
			this.DataSetName = "SETINTEXDB";
			this.AddTable("FSSTAMM", "FSMANDANT FSART FSVAR");
			this.AddTable("WASTAMM", "WAMANDANT WAART WAVAR");
			this.AddTable("FSSTUELI", "FSSMANDANT FSSART FSSVAR FSSFARBE FSSGROE FSSPOS FSSPOSTYP FSSMATKZ FSSMART FSSMVAR FSSMFARBE " +
				"FSSMGROE FSSVERBR FSSVERL FSSVBME FSSVBFKT FSSVBGRP FSSAUFM FSSVERP FSSAEND FSSNEUD");
			this.AddTable("ABPOS", "ABPMANDANT ABPAUFKRS ABPAUFLFD ABPAUFPOS ABPART ABPVAR ABPFARBE ABPGROE ABPMENGE");
			this.AddTable("FDECK", "FDMANDANT FDAUFKRS FDAUFLFD FDAUFPOS FDART FDVAR FDFARBE FDGROE FDMEEH FDBEDARF FDNEUD");
			this.AddTable("WDECK", "WDMANDANT WDAUFKRS WDAUFLFD WDAUFPOS WDART WDVAR WDFARBE WDGROE WDMEEH WDBEDARF WDNEUD");
		}
		private void AddTable(string name, string columns) {
			System.Data.DataTable tb = this.Tables.Add(name);
			foreach (string column in columns.Split(' ')) {
				tb.Columns.Add(column, typeof(string));
			}
		}
	}
}
