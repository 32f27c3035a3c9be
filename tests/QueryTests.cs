/*
 * Checks the screen's three reads on a database that each test starts afresh: headers by article
 * prefix or by material, a header's lines and order lines, and a component as fabric or trim. The
 * constructor runs before each test, so every test sees the four headers and two lines it stores.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace WPFExcelReport.Tests {
	public class QueryTests {
		private readonly LANDEVIOData m_Data = Db.Open();
		private readonly INTEX.DataBase.SETINTEXDB SetData = new INTEX.DataBase.SETINTEXDB();
		private static readonly string MAT = Db.Art("BW4X001");

		public QueryTests() {
			Db.Put(m_Data, "FSSTAMM", "00", Db.Art("2001"), "V1");
			Db.Put(m_Data, "FSSTAMM", "00", Db.Art("2002"), "V1");
			Db.Put(m_Data, "FSSTAMM", "00", Db.Art("3001"), "V1");
			Db.Put(m_Data, "FSSTAMM", "01", Db.Art("2003"), "V1");
			Db.Put(m_Data, "FSSTUELI", "00", Db.Art("2001"), "V1", "", "", "1", "M", "T", MAT);
			Db.Put(m_Data, "FSSTUELI", "00", Db.Art("2002"), "V1", "", "", "1", "M", "T", Db.Art("BW4X002"));
		}

		/// <summary>
		/// Trims the padding and sorts, so the comparisons ignore key width and row order.
		/// </summary>
		private static string[] Arts(DataTable tb, string column = "FSART") {
			return tb.Rows.Cast<DataRow>().Select(dr => dr[column].ToString().Trim()).OrderBy(s => s).ToArray();
		}

		private DataRow Header(string art) {
			DataRow dwx = SetData.FSSTAMM.NewRow();
			dwx["FSMANDANT"] = "00";
			dwx["FSART"] = art;
			SetData.Merge(m_Data.GetFSList(dwx, 1));
			return SetData.FSSTAMM.Rows[0];
		}

		[Fact]
		public void RefreshListsHeadersByPrefixOrByMaterial() {
			DataRow dwx = SetData.FSSTAMM.NewRow();
			dwx["FSMANDANT"] = "00";
			dwx["FSART"] = "2";
			// 3001 lacks the prefix and 2003 belongs to client 01, so only 2001 and 2002 are
			// listed.
			Assert.Equal(new[] { "2001", "2002" }, Arts(m_Data.GetFSList(dwx, 1).Tables["FSSTAMM"]));

			dwx = SetData.FSSTUELI.NewRow();
			dwx["FSSMANDANT"] = "00";
			dwx["FSSART"] = "2";
			// Left cuts the padded text to 20 characters, the width that Db.Art stores.
			dwx["FSSMART"] = Helpers.Helper.Left("BW4X001" + "                           ", 20);
			// Both headers match the prefix, but only 2001 has a line with material BW4X001.
			Assert.Equal(new[] { "2001" }, Arts(m_Data.GetFSList(dwx, 2).Tables["FSSTAMM"]));
		}

		[Fact]
		public void PickingAHeaderLoadsItsLinesAndOrderLines() {
			Db.Put(m_Data, "ABPOS", "00", "AB", "000001", "001", Db.Art("2001"), "V1", "RED", "M", "100");
			Db.Put(m_Data, "ABPOS", "00", "AB", "000002", "001", Db.Art("2002"), "V1", "RED", "M", "100");
			Db.Put(m_Data, "FSSTAMM", "00", MAT, "");
			DataRow header = Header("2001");

			DataSet dsx = m_Data.GetData(header);
			Assert.Equal(new[] { MAT }, dsx.Tables["FSSTUELI"].Rows.Cast<DataRow>().Select(dr => dr["FSSMART"].ToString()));
			Assert.Equal(new[] { "2001" }, Arts(dsx.Tables["ABPOS"], "ABPART"));

			// GetABData pads the shorter key to 20 characters, so it finds the FSSTAMM row stored
			// for MAT.
			dsx = m_Data.GetABData(header, "BW4X001          ");
			Assert.Equal(new[] { "2001" }, Arts(dsx.Tables["ABPOS"], "ABPART"));
			Assert.Equal(new[] { "BW4X001" }, Arts(dsx.Tables["FSSTAMM"]));
		}

		[Fact]
		public void QueryFindsTheFabricOrTheTrim() {
			Db.Put(m_Data, "WASTAMM", "00", MAT, "W1");
			Db.Put(m_Data, "WASTAMM", "00", Db.Art("BW4X002"), "W1");
			Db.Put(m_Data, "FSSTAMM", "00", MAT, "T1");
			INTEX.DataBase.SETINTEXDB SetProd = new INTEX.DataBase.SETINTEXDB();

			DataRow dwx = SetProd.WASTAMM.NewRow();
			dwx["WAMANDANT"] = "00";
			dwx["WAART"] = MAT;
			// The fabric comes back under FSSTAMM's column names, which Run puts in capitals
			// because PostgreSQL returns unquoted aliases in lower case.
			SetProd.Merge(m_Data.GetSData(dwx, "M"));
			Assert.Equal("W1", SetProd.FSSTAMM.Rows.Cast<DataRow>().Single()["FSVAR"]);

			// The tables have no key, so without Clear the trim row would be added beside the
			// fabric row and Single would fail.
			SetProd.Clear();
			dwx = SetProd.FSSTAMM.NewRow();
			dwx["FSMANDANT"] = "00";
			dwx["FSART"] = MAT;
			SetProd.Merge(m_Data.GetSData(dwx, "T"));
			Assert.Equal("T1", SetProd.FSSTAMM.Rows.Cast<DataRow>().Single()["FSVAR"]);
		}
	}
}
