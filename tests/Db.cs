[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WPFExcelReport.Tests {
	/// <summary>
	/// The program's data classes on the database that the setting names, emptied for each test.
	/// </summary>
	public static class Db {
		/// <summary>
		/// A LANDEVIOData as LANDEVIO.SetUp creates it, with the interface map loaded as
		/// ResetSetInterface loads it.
		/// </summary>
		public static LANDEVIOData Open() {
			LANDEVIOData m_Data = new LANDEVIOData(null, new IntexReptServBLClient(IntexReptServBLClient.ConnectionString), "        ");
			foreach (System.Data.DataTable tb in new INTEX.DataBase.SETINTEXDB().Tables) {
				m_Data.INTEXDBC.Query("DELETE FROM " + tb.TableName);
			}
			INTEX.DataBase.SETINTEXDB SetMap = new INTEX.DataBase.SETINTEXDB();
			System.Data.DataSet dsx = new System.Data.DataSet();
			dsx.ReadXml(System.IO.Path.Combine(ReflectionStudio.Core.PathHelper.ApplicationPath, "Report", "Interface", "FSCHGMAPINTEX.XML"));
			SetMap.Merge(dsx);
			m_Data.SetCAD = SetMap;
			m_Data.SetExt = new System.Data.DataSet();
			return m_Data;
		}
		/// <summary>
		/// Stores a row of table with the values of its first columns, in the schema's order.
		/// </summary>
		public static void Put(LANDEVIOData m_Data, string table, params string[] values) {
			System.Data.DataRow dr = new INTEX.DataBase.SETINTEXDB().Tables[table].NewRow();
			dr.ItemArray = values;
			m_Data.INTEXDBC.Save(table, dr);
		}
		/// <summary>
		/// An article as the screen keys it: padded to 20 characters.
		/// </summary>
		public static string Art(string art) {
			return art.PadRight(20);
		}
	}
}
