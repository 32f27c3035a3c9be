/*
 * Checks that a line entered on the screen is numbered, converted through the interface map and
 * saved, and that positions are counted per article as numbers. The first test follows the
 * screen's path: it lists the headers, loads the chosen header's lines, queries the trim, builds
 * the pending FSSTUELI_EXT line, converts and saves it, then reads it back.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace WPFExcelReport.Tests {
	public class AppendTests {
		[Fact]
		public void AppendSavesTheNumberedLineWithTheMapsClient() {
			LANDEVIOData m_Data = Db.Open();
			Db.Put(m_Data, "FSSTAMM", "00", Db.Art("2001"), "V1");
			Db.Put(m_Data, "FSSTUELI", "00", Db.Art("2001"), "V1", "", "", "1", "M", "T", Db.Art("BW4X002"));
			Db.Put(m_Data, "FSSTAMM", "00", Db.Art("BW4X001"), "T1");
			INTEX.DataBase.SETINTEXDB SetMaster = new INTEX.DataBase.SETINTEXDB();
			INTEX.DataBase.SETINTEXDB SetProd = new INTEX.DataBase.SETINTEXDB();
			DataRow dwx = SetProd.FSSTAMM.NewRow();
			dwx["FSMANDANT"] = "00";
			dwx["FSART"] = "2";
			// Prefix "2" matches only the header 2001 stored above, so row 0 is that header.
			DataRow dwFSSTAMM = m_Data.GetFSList(dwx, 1).Tables["FSSTAMM"].Rows[0];
			SetMaster.Merge(m_Data.GetData(dwFSSTAMM));
			dwx["FSART"] = Db.Art("BW4X001");
			SetProd.Merge(m_Data.GetSData(dwx, "T"));
			DataRow dwSFSSTAMM = SetProd.FSSTAMM.Rows[0];

			DataTable dt = SetProd.FSSTUELI.Clone();
			dt.TableName = "FSSTUELI_EXT";
			DataRow FSSTUELI_EXT = dt.NewRow();
			FSSTUELI_EXT["FSSAEND"] = m_Data.date;
			FSSTUELI_EXT["FSSNEUD"] = m_Data.date;
			FSSTUELI_EXT["FSSART"] = dwFSSTAMM["FSART"];
			FSSTUELI_EXT["FSSVAR"] = dwFSSTAMM["FSVAR"];
			// The article's one stored line has position 1, so this yields "2", as asserted below.
			FSSTUELI_EXT["FSSPOS"] = Helpers.Helper.GetMaxRowNum(SetMaster.FSSTUELI, "FSSART", dwFSSTAMM["FSART"].ToString(), "FSSPOS");
			FSSTUELI_EXT["FSSFARBE"] = Helpers.Helper.Left("RED" + "                  ", 10);
			FSSTUELI_EXT["FSSGROE"] = Helpers.Helper.Left("M" + "                  ", 7);
			FSSTUELI_EXT["FSSMATKZ"] = "T";
			FSSTUELI_EXT["FSSMART"] = dwSFSSTAMM["FSART"];
			FSSTUELI_EXT["FSSMVAR"] = dwSFSSTAMM["FSVAR"];
			FSSTUELI_EXT["FSSPOSTYP"] = "M";
			FSSTUELI_EXT["FSSMFARBE"] = Helpers.Helper.Left("*" + "                  ", 10);
			FSSTUELI_EXT["FSSMGROE"] = Helpers.Helper.Left("" + "                  ", 7);
			// 2.5 scaled by 1000 gives 2500, and the 3 % waste scaled by 100 gives 300, the values
			// asserted below.
			FSSTUELI_EXT["FSSVERBR"] = Convert.ToDecimal("2.5") * 1000;
			FSSTUELI_EXT["FSSVERL"] = Convert.ToDecimal("3") * 100;
			FSSTUELI_EXT["FSSVBME"] = Helpers.Helper.Left("M" + "    ", 3);
			FSSTUELI_EXT["FSSVBFKT"] = "000001000000";
			FSSTUELI_EXT["FSSVBGRP"] = "2";
			dt.Rows.Add(FSSTUELI_EXT);
			// The line leaves FSSMANDANT unset, so the saved client comes from the map's row.
			foreach (DataRow dr in m_Data.Convert2FSSTUELI(FSSTUELI_EXT).Tables[0].Rows) {
				m_Data.INTEXDBC.SaveFSSTUELI(dr, "50.24");
			}

			DataRow saved = m_Data.GetData(dwFSSTAMM).Tables["FSSTUELI"].Rows.Cast<DataRow>().Single(dr => dr["FSSMART"].ToString() == Db.Art("BW4X001"));
			Assert.Equal("00", saved["FSSMANDANT"]);
			Assert.Equal("2", saved["FSSPOS"]);
			Assert.Equal(2500m, Convert.ToDecimal(saved["FSSVERBR"]));
			Assert.Equal(300m, Convert.ToDecimal(saved["FSSVERL"]));
			Assert.Equal("M  ", saved["FSSVBME"]);
			// Every value that the line carries must come back as entered, with none replaced by
			// the map.
			foreach (DataColumn dc in dt.Columns) {
				if (FSSTUELI_EXT[dc] != DBNull.Value) Assert.Equal(FSSTUELI_EXT[dc], saved[dc.ColumnName]);
			}
		}

		[Fact]
		public void GetMaxRowNumComparesNumbersOfTheKeyOnly() {
			DataTable tb = new INTEX.DataBase.SETINTEXDB().FSSTUELI;
			Assert.Equal("1", Helpers.Helper.GetMaxRowNum(tb, "FSSART", "A", "FSSPOS"));
			// Rows.Add fills the first columns in order: client, article, variant, colour, size
			// and position.
			tb.Rows.Add("00", "A", "", "", "", "9");
			tb.Rows.Add("00", "A", "", "", "", "10");
			tb.Rows.Add("00", "B", "", "", "", "50");
			// Compared as Int64, 10 beats 9 and gives 11, where a text comparison would pick 9;
			// article B's 50 is ignored.
			Assert.Equal("11", Helpers.Helper.GetMaxRowNum(tb, "FSSART", "A", "FSSPOS"));
		}
	}
}
