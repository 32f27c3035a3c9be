/*
 * Checks that a pending line and an order line give the same requirement in FDECK and in WDECK,
 * saved with the map's client and today's date.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace WPFExcelReport.Tests {
	public class RequirementTests {
		[Fact]
		public void OrderLineAndPendingLineGiveTheRequirement() {
			LANDEVIOData m_Data = Db.Open();
			Db.Put(m_Data, "ABPOS", "00", "AB", "000001", "001", Db.Art("2001"), "V1", "RED", "M", "100");
			Db.Put(m_Data, "FSSTAMM", "00", Db.Art("2001"), "V1");
			DataRow header = new INTEX.DataBase.SETINTEXDB().FSSTAMM.Rows.Add("00", Db.Art("2001"), "V1");
			DataRow dwABPOS = m_Data.GetData(header).Tables["ABPOS"].Rows[0];

			DataTable dt = new INTEX.DataBase.SETINTEXDB().FSSTUELI.Clone();
			dt.TableName = "FSSTUELI_EXT";
			DataRow dwx = dt.NewRow();
			dwx["FSSMATKZ"] = "T";
			dwx["FSSMART"] = Db.Art("BW4X001");
			dwx["FSSMVAR"] = "T1";
			dwx["FSSMFARBE"] = "RED";
			dwx["FSSVBME"] = "M  ";
			// As btnRefreshAB_Click computes it from 2.5 (×1000), 3 % waste (×100) and the factor.
			dwx["FSSVERBR"] = (Convert.ToDouble("2500.0") * 1 * Convert.ToDouble("000001000000") * 0.000001 * (1 + Convert.ToDouble("300") * 0.0001)).ToString();
			// 2500 × 1 × 1 × (1 + 300 × 0.0001) = 2500 × 1.03 = 2575.
			Assert.Equal("2575", dwx["FSSVERBR"]);
			dt.Rows.Add(dwx);
			m_Data.SetExt.Merge(dt);
			foreach (DataRow drxx in m_Data.Convert2FDECKB(dwABPOS).Tables[0].Rows) {
				m_Data.INTEXDBC.SaveFDECK(drxx, "50.24");
			}

			DataRow saved = m_Data.INTEXDBC.Query("SELECT * FROM FDECK").Rows.Cast<DataRow>().Single();
			// SELECT * returns the columns in schema order. The requirement is 100 × 2575 =
			// 257500, and FDGROE is null because it takes the line's unset FSSMGROE.
			Assert.Equal(new object[] { "00", "AB", "000001", "001", Db.Art("BW4X001"), "T1", "RED", null, "M  ", "257500", m_Data.date },
				saved.ItemArray.Select(v => v == DBNull.Value ? null : v));

			// The conversion does not read FSSMATKZ, so WDECK gets the same 257500, and FDECK
			// keeps its single row.
			m_Data.SetExt.Tables["FSSTUELI_EXT"].Rows[0]["FSSMATKZ"] = "F";
			foreach (DataRow drxx in m_Data.Convert2WDECK(dwABPOS).Tables[0].Rows) {
				m_Data.INTEXDBC.SaveWDECK(drxx, "50.24");
			}
			Assert.Equal("257500", m_Data.INTEXDBC.Query("SELECT * FROM WDECK").Rows.Cast<DataRow>().Single()["WDBEDARF"]);
			Assert.Single(m_Data.INTEXDBC.Query("SELECT * FROM FDECK").Rows.Cast<DataRow>());
		}
	}
}
