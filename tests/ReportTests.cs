/*
 * Checks that the report writes a sheet for each table that has rows and none for empty tables,
 * reading the agent's text file back.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace WPFExcelReport.Tests {
	public class ReportTests {
		[Fact]
		public void PrintWritesASheetPerFilledTable() {
			INTEX.DataBase.SETINTEXDB SetProd = new INTEX.DataBase.SETINTEXDB();
			SetProd.ABPOS.Rows.Add("00", "AB", "000001", "001", Db.Art("2001"), "V1", "RED", "M", "100");
			System.Data.DataTable dt = SetProd.FSSTUELI.Clone();
			dt.TableName = "FSSTUELI_EXT";
			dt.Rows.Add("00", Db.Art("2001"), "V1", "RED");
			SetProd.Merge(dt);
			Dictionary<string, object> dicParamater = new Dictionary<string, object>();
			LANDEVIOData m_DataX = new LANDEVIOData(dicParamater);
			Assert.NotNull(m_DataX.exAgent._app);
			LANDEVIOReport m_rpt = new LANDEVIOReport(dicParamater);
			m_rpt.dsSource = SetProd;
			m_rpt.exAgent = m_DataX.exAgent;
			m_rpt.WriteExcelReport("EXCEL");

			// Save appends .txt, and carriage returns are dropped so that the expected blocks can
			// use plain line breaks.
			string text = File.ReadAllText(Path.Combine(ReflectionStudio.Core.PathHelper.ApplicationPath, "LANDEVIO.txt")).Replace("\r", "");
			Assert.Contains("[ABPOS]\nABPMANDANT\tABPAUFKRS\tABPAUFLFD\tABPAUFPOS\tABPART\tABPVAR\tABPFARBE\tABPGROE\tABPMENGE\n"
				+ "00\tAB\t000001\t001\t" + Db.Art("2001") + "\tV1\tRED\tM\t100\n", text);
			Assert.Contains("[FSSTUELI_EXT]\nFSSMANDANT\tFSSART\t", text);
			// Columns that the row leaves empty are written as empty cells, so the colour is
			// followed by a tab.
			Assert.Contains("00\t" + Db.Art("2001") + "\tV1\tRED\t", text);
			// FSSTAMM has no rows, so WriteExcelReport skips it.
			Assert.DoesNotContain("[FSSTAMM]", text);
		}
	}
}
