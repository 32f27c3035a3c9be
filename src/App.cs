/*
 * Runs a WPF screen that adds a child material line to a parent article's bill of materials and
 * then writes the matching material demand for production order positions. Main builds a parameter
 * dictionary and passes it to SetUp, which creates the LANDEVIOData helper; Window_Loaded then
 * hooks selection changes and loads the mapping file. Refresh fills SetData with parent articles,
 * and selecting one loads SetMaster and SetProd. Query fills candidate child articles, Append
 * builds and saves a FSSTUELI_EXT line, and RefreshAB expands those lines per order position.
 * SetProd is the shared working set that several handlers clear and re-merge, and it is also what
 * Print exports.
 */
using System;
using System.Data;
using System.Windows;

namespace WPFExcelReport
{
	public class App : Application
	{
		#region Constructor
		public App()
		{
		}
		#endregion
		/// <summary>
		/// Starts the screen in a window, on the database that the setting INTEXDB names.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			App app = new App();
			LANDEVIO doc = new LANDEVIO();
			System.Collections.Generic.Dictionary < string, object > dicParamater = new System.Collections.Generic.Dictionary < string, object > ();
			// No Oracle connection is passed and data goes through the proxy instead, but the key
			// must still exist because SetUp reads it with the indexer, which throws
			// KeyNotFoundException for a missing key.
			dicParamater["OracleDB"] = null;
			dicParamater["proxy"] = new IntexReptServBLClient(IntexReptServBLClient.ConnectionString);
			// An empty table satisfies SetUp's cast of USERRIGHT; no rights rows are supplied.
			dicParamater["USERRIGHT"] = new DataTable();
			dicParamater["User"] = Environment.UserName;
			doc.SetUp(dicParamater);
			// The window title comes from doc.Name, which the LANDEVIO constructor sets.
			app.Run(new Window { Title = doc.Name, Content = doc });
		}
	}
	public partial class LANDEVIO : ReflectionStudio.Components.UserControls.DocumentBase {
		public System.Data.OracleClient.OracleConnection OracleDB;
		public IntexReptServBLClient proxy;
		private System.Collections.Generic.Dictionary < string, object > dicParamater;
		/// <summary>
		/// Created once in SetUp from the connection and proxy, and used for every query and save;
		/// m_DataX is rebuilt on each print.
		/// </summary>
		private LANDEVIOData m_Data;
		private LANDEVIOData m_DataX;
		public System.Data.DataSet dsResult;
		public System.Data.DataSet dsParamaters;
		private LANDEVIOReport m_rpt;
		/// <summary>
		/// SetData holds the parent article list that feeds vwFSSTAMM, SetMaster holds the selected
		/// parent's detail, and SetProd is the working set. TryFindResource yields null when the
		/// resource is absent, and the cast passes that null through.
		/// </summary>
		public INTEX.DataBase.SETINTEXDB SetData {
			get {
				return (INTEX.DataBase.SETINTEXDB) base.TryFindResource("SetData");
			}
		}
		public INTEX.DataBase.SETINTEXDB SetMaster {
			get {
				return (INTEX.DataBase.SETINTEXDB) base.TryFindResource("SetMaster");
			}
		}
		public INTEX.DataBase.SETINTEXDB SetProd {
			get {
				return (INTEX.DataBase.SETINTEXDB) base.TryFindResource("SetProd");
			}
		}
		/// <summary>
		/// Switches refresh and selection between two modes: parents that already use the material
		/// typed in txtMAT, or all parents of the type in txtFSART.
		/// </summary>
		private bool IsExist {
			get {
				return this.ChkExists.IsChecked == true;
			}
		}
		private System.Windows.Data.CollectionViewSource vwABPOS_MAT {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwABPOS_MAT");
			}
		}
		private System.Windows.Data.CollectionViewSource vwEKPOS {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwEKPOS");
			}
		}
		private System.Windows.Data.CollectionViewSource vwYARNMatrix {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwYARNMatrix");
			}
		}
		private System.Windows.Data.CollectionViewSource vwFABMatrix {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwFABMatrix");
			}
		}
		private System.Windows.Data.CollectionViewSource vwFSSTAMM {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwFSSTAMM");
			}
		}
		/// <summary>
		/// Returns the row behind the view's current item, or null when there is no view or no
		/// current item; the other dw properties follow the same pattern.
		/// </summary>
		private System.Data.DataRow dwFSSTAMM {
			get {
				if (this.vwFSSTAMM.View == null) return null;
				else if (this.vwFSSTAMM.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwFSSTAMM.View.CurrentItem).Row;
			}
		}
		private System.Windows.Data.CollectionViewSource vwSFSGROE {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwSFSGROE");
			}
		}
		private System.Data.DataRow dwSFSGROE {
			get {
				if (this.vwSFSGROE.View == null) return null;
				else if (this.vwSFSGROE.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwSFSGROE.View.CurrentItem).Row;
			}
		}
		private System.Windows.Data.CollectionViewSource vwSFSFARBEN {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwSFSFARBEN");
			}
		}
		private System.Data.DataRow dwSFSFARBEN {
			get {
				if (this.vwSFSFARBEN.View == null) return null;
				else if (this.vwSFSFARBEN.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwSFSFARBEN.View.CurrentItem).Row;
			}
		}
		private System.Windows.Data.CollectionViewSource vwSFSSTAMM {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwSFSSTAMM");
			}
		}
		private System.Data.DataRow dwSFSSTAMM {
			get {
				if (this.vwSFSSTAMM.View == null) return null;
				else if (this.vwSFSSTAMM.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwSFSSTAMM.View.CurrentItem).Row;
			}
		}
		private System.Windows.Data.CollectionViewSource vwABPOS {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwABPOS");
			}
		}
		private System.Data.DataRow dwABPOS {
			get {
				if (this.vwABPOS.View == null) return null;
				else if (this.vwABPOS.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwABPOS.View.CurrentItem).Row;
			}
		}
		private System.Windows.Data.CollectionViewSource vwFDECKMAT {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwFDECKMAT");
			}
		}
		private System.Data.DataRow dwFDECKMAT {
			get {
				if (this.vwFDECKMAT.View == null) return null;
				else if (this.vwFDECKMAT.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwFDECKMAT.View.CurrentItem).Row;
			}
		}
		private System.Windows.Data.CollectionViewSource vwWDECKMAT {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwWDECKMAT");
			}
		}
		private System.Data.DataRow dwWDECKMAT {
			get {
				if (this.vwWDECKMAT.View == null) return null;
				else if (this.vwWDECKMAT.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwWDECKMAT.View.CurrentItem).Row;
			}
		}
		private System.Data.DataRow dwEKPOS {
			get {
				if (this.vwEKPOS.View == null) return null;
				else if (this.vwEKPOS.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwEKPOS.View.CurrentItem).Row;
			}
		}
		private System.Windows.Data.CollectionViewSource vwABKOPF {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwABKOPF");
			}
		}
		private System.Data.DataRow dwABKOPF {
			get {
				if (this.vwABKOPF.View == null) return null;
				else if (this.vwABKOPF.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwABKOPF.View.CurrentItem).Row;
			}
		}
		private System.Windows.Data.CollectionViewSource vwLIEFDAT {
			get {
				return (System.Windows.Data.CollectionViewSource) base.TryFindResource("vwLIEFDAT");
			}
		}
		private System.Data.DataRow dwLIEFDAT {
			get {
				if (this.vwLIEFDAT.View == null) return null;
				else if (this.vwLIEFDAT.View.CurrentItem == null) return null;
				else return ((System.Data.DataRowView) this.vwLIEFDAT.View.CurrentItem).Row;
			}
		}
		/// <summary>
		/// Remembers the last parent row loaded so that re-raised CurrentChanged events for the
		/// same row do not query again.
		/// </summary>
		private System.Data.DataRow LastRow = null;
		private System.Data.DataSet SetMap = null;
		public System.Data.OracleClient.OracleCommand orlReadCommand = new System.Data.OracleClient.OracleCommand();
		private System.Data.DataTable tbUser = null;
		private System.Data.DataRow dwBOM = null;
		/// <summary>
		/// The material text is padded with 22 spaces before Left(…, 20), so Left always gets a
		/// string longer than 20 characters, even when the box is empty.
		/// </summary>
		private string ART {
			get {
				return this.m_Data.Left(this.txtMAT.Text + "                      ", 20);
			}
		}
		private string user = "";
		public LANDEVIO() {
			InitializeComponent();
			this.Name = "插入新原料";
		}
		/// <summary>
		/// blBuildCellMastrix is set to false before base.SetUp sees the dictionary. m_Data must be
		/// built after OracleDB and proxy are read, because its constructor takes them; the text
		/// boxes then get default material and article-type values.
		/// </summary>
		public override void SetUp(System.Collections.Generic.Dictionary < string, object > dicParamater) {
			dicParamater["blBuildCellMastrix"] = false;
			base.SetUp(dicParamater);
			InitializeComponent();
			this.dicParamater = dicParamater;
			this.OracleDB = (System.Data.OracleClient.OracleConnection) dicParamater["OracleDB"];
			this.proxy = (IntexReptServBLClient) dicParamater["proxy"];
			this.tbUser = (System.Data.DataTable) dicParamater["USERRIGHT"];
			this.m_Data = new LANDEVIOData(this.OracleDB, this.proxy, "        ");
			this.user = (string) dicParamater["User"];
			this.txtMAT.Text = "BW4X001          ";
			this.txtFSART.Text = "2";
		}
		/// <summary>
		/// Attaching the handler here lets later selection changes in the parent list load detail;
		/// any exception, including one from a missing view, is logged by Tracer and not rethrown.
		/// </summary>
		private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
			try {
				this.vwFSSTAMM.View.CurrentChanged += new System.EventHandler(this.vwFSSTAMM_CurrentChanged);
				this.ResetSetInterface();
			} catch (System.Exception ex) {
				ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
			}
		}
		private void vwFSSTAMM_CurrentChanged(object sender, System.EventArgs e) {
			try {
				if (this.dwFSSTAMM == null) return;
				if (this.LastRow == this.dwFSSTAMM) return;
				this.LastRow = this.dwFSSTAMM;
				System.Data.DataSet dsx;
				// In the existing-material mode, SetProd is replaced wholesale with GetABData's
				// result and SetMaster is left untouched.
				if (this.IsExist) {
					dsx = this.m_Data.GetABData(this.dwFSSTAMM, this.txtMAT.Text);
					this.SetProd.Clear();
					this.SetProd.Merge(dsx);
					return;
				}
				using (new ReflectionStudio.Core.Helpers.LongOperation(this, "数据更新中")) {
					dsx = this.m_Data.GetData(this.dwFSSTAMM);
					this.SetMaster.Clear();
					this.SetMaster.Merge(dsx);
					// Lines appended for the previous parent are dropped so they are not carried
					// over to the newly selected one.
					if (this.SetProd.Tables.Contains("FSSTUELI_EXT")) {
						this.SetProd.Tables["FSSTUELI_EXT"].Clear();
					}
					// Only the ABPOS table of SetProd is replaced here, so candidate child
					// articles already in SetProd survive a parent change.
					if (dsx.Tables.Contains("ABPOS")) {
						this.SetProd.ABPOS.Clear();
						this.SetProd.Merge(dsx.Tables["ABPOS"]);
						if (this.vwABPOS.View != null) {
							this.vwABPOS.View.MoveCurrentToFirst();
						}
					}
				}
			} catch (System.Exception ex) {
				ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
			}
		}
		/// <summary>
		/// Builds a key row whose table depends on cbWTYE: "面料" gives a WASTAMM row with kind M,
		/// and "高级辅料" gives an FSSTAMM row with kind T. Any other text leaves dwx null, and strx
		/// keeps T.
		/// </summary>
		private void btnQuerySData_Click(object sender, System.EventArgs e) {
			try {
				System.Data.DataRow dwx = null;
				string strx = "T";
				switch (this.cbWTYE.Text) {
					case "面料":
						dwx = this.SetProd.WASTAMM.NewRow();
						dwx["WAMANDANT"] = "00";
						dwx["WAART"] = this.ART;
						strx = "M";
						break;
					case "高级辅料":
						dwx = this.SetProd.FSSTAMM.NewRow();
						dwx["FSMANDANT"] = "00";
						dwx["FSART"] = this.ART;
						strx = "T";
						break;
				}
				System.Data.DataSet dsx = new System.Data.DataSet();
				using (new ReflectionStudio.Core.Helpers.LongOperation(this, "数据更新中")) {
					dsx = this.m_Data.GetSData(dwx, strx);
					// Clearing the whole of SetProd also empties FSSTUELI_EXT and ABPOS, so lines
					// appended earlier are lost after a new query.
					this.SetProd.Clear();
					this.SetProd.Merge(dsx);
				}
				if (this.vwSFSSTAMM.View != null) {
					this.vwSFSSTAMM.View.MoveCurrentToFirst();
				}
			} catch (System.Exception ex) {
				ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
			}
		}
		/// <summary>
		/// A fresh LANDEVIOData is built on each click, and it only gets a new ExcelAgent when its
		/// own agent has no application; the report then writes whatever SetProd currently holds.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e) {
			this.m_DataX = new LANDEVIOData(this.dicParamater);
			this.m_DataX.OracleDB = this.OracleDB;
			this.m_DataX.proxy = this.proxy;
			if (this.m_DataX.exAgent._app == null) {
				this.m_DataX.exAgent = new ExcelX.ExcelLib.ExcelAgent(this.dicParamater);
			}
			this.m_rpt = new LANDEVIOReport(this.dicParamater);
			this.m_rpt.dsSource = this.SetProd;
			this.m_rpt.exAgent = this.m_DataX.exAgent;
			this.m_rpt.WriteExcelReport("EXCEL");
		}
		/// <summary>
		/// The FSSTAMM row created first is only used in the else branch; the existing-material
		/// mode swaps it for an FSSTUELI key row with the material padded to 20 characters, then
		/// calls GetFSList with mode 2 rather than 1.
		/// </summary>
		private void btnRefresh_Click(object sender, System.Windows.RoutedEventArgs e) {
			System.Data.DataRow dwx = this.SetData.FSSTAMM.NewRow();
			System.Data.DataSet dsx = null;
			if (this.IsExist) {
				dwx = this.SetData.FSSTUELI.NewRow();
				dwx["FSSMANDANT"] = "00";
				dwx["FSSART"] = this.txtFSART.Text.Trim();
				dwx["FSSMART"] = Helpers.Helper.Left(this.txtMAT.Text.Trim() + "                           ", 20);
				// AcceptChanges marks pending SetProd edits as unchanged before SetData is
				// replaced.
				this.SetProd.AcceptChanges();
				dsx = this.m_Data.GetFSList(dwx, 2);
				this.SetData.Clear();
				this.SetData.Merge(dsx);
				// Moving to the first row can raise CurrentChanged and so load that parent's
				// detail straight away.
				if (this.vwFSSTAMM.View != null) {
					this.vwFSSTAMM.View.MoveCurrentToFirst();
				}
			} else {
				dwx["FSMANDANT"] = "00";
				dwx["FSART"] = this.txtFSART.Text.Trim();
				this.SetProd.AcceptChanges();
				dsx = this.m_Data.GetFSList(dwx, 1);
				this.SetData.Clear();
				this.SetData.Merge(dsx);
				if (this.vwFSSTAMM.View != null) {
					this.vwFSSTAMM.View.MoveCurrentToFirst();
				}
			}
		}
		/// <summary>
		/// Loads the interface mapping XML from Report\Interface under the application path into
		/// SetMap, which becomes m_Data.SetCAD. It also gives m_Data an empty SetExt, which
		/// btnRefreshAB_Click fills one line at a time. It needs m_Data, so it must run after
		/// SetUp.
		/// </summary>
		public void ResetSetInterface() {
			this.SetMap = new INTEX.DataBase.SETINTEXDB();
			System.Data.DataSet dsx = new System.Data.DataSet();
			string strx = System.IO.Path.Combine(ReflectionStudio.Core.PathHelper.ApplicationPath, "Report\\Interface\\FSCHGMAPINTEX.XML");
			dsx.ReadXml(strx);
			this.SetMap.Merge(dsx);
			this.m_Data.SetCAD = this.SetMap;
			this.m_Data.SetExt = new System.Data.DataSet();
		}
		private void btnAppend_Click(object sender, System.Windows.RoutedEventArgs e) {
			try {
				this.txtMessage.Text = "";
				System.Data.DataTable dtx = null;
				// FSSTUELI_EXT is created on first use as a copy of the FSSTUELI schema, so
				// appended lines share its columns.
				if (!this.SetProd.Tables.Contains("FSSTUELI_EXT")) {
					dtx = this.SetProd.FSSTUELI.Clone();
					dtx.TableName = "FSSTUELI_EXT";
					this.SetProd.Merge(dtx);
				}
				dtx = this.SetProd.Tables["FSSTUELI_EXT"];
				// If no parent or no child article is selected, these indexers run on null, and
				// the resulting exception is logged, so nothing is added.
				string strFSSART = this.dwFSSTAMM["FSART"].ToString();
				string strFSSVAR = this.dwFSSTAMM["FSVAR"].ToString();
				// Color and size are padded and cut to fixed widths of 10 and 7 characters, so the
				// duplicate filter compares values of the same width as the stored ones.
				string strFSSFARBE = Helpers.Helper.Left(cbFFARBE.Text + "                  ", 10);
				string strFSSGROE = Helpers.Helper.Left(cbFSIZE.Text + "                  ", 7);
				string strFSSMART = this.dwSFSSTAMM["FSART"].ToString();
				string strFSSMVAR = this.dwSFSSTAMM["FSVAR"].ToString();
				string strFSSMFARBE = Helpers.Helper.Left(cbSFFARBE.Text + "                  ", 10);
				string strFSSMGROE = Helpers.Helper.Left(cbSFSIZE.Text + "                  ", 7);
				string strWhere = "FSSART='" + strFSSART + "' and FSSVAR='" + strFSSVAR + "' and FSSFARBE='" + strFSSFARBE + "' and FSSGROE='" + strFSSGROE + "' " +
								  "and FSSMART='" + strFSSMART + "' and FSSMVAR='" + strFSSMVAR + "' and FSSMFARBE='" + strFSSMFARBE + "' and FSSMGROE='" + strFSSMGROE + "'";
				// An existing row with the same parent, variant, color, size, child, child
				// variant, child color and child size counts as a duplicate and stops the append.
				System.Data.DataRow[] drs = dtx.Select(strWhere);
				if (drs.Length > 0) {
					System.Windows.MessageBox.Show("子物料已经添加");
					return;
				}
				System.Data.DataRow FSSTUELI_EXT = dtx.NewRow();
				FSSTUELI_EXT["FSSAEND"] = m_Data.date;
				FSSTUELI_EXT["FSSNEUD"] = m_Data.date;
				FSSTUELI_EXT["FSSART"] = dwFSSTAMM["FSART"];
				// The position is read from both the saved lines in SetMaster and the appended
				// lines, and the larger one wins; for example, 3 and 5 give 5.
				string FSSPOS = Helpers.Helper.GetMaxRowNum(SetMaster.FSSTUELI, "FSSART", dwFSSTAMM["FSART"].ToString(), "FSSPOS");
				string posx = Helpers.Helper.GetMaxRowNum(SetProd.Tables["FSSTUELI_EXT"], "FSSART", dwFSSTAMM["FSART"].ToString(), "FSSPOS");
				if (Convert.ToInt64(posx) > Convert.ToInt64(FSSPOS)) {
					FSSPOS = posx;
				}
				FSSTUELI_EXT["FSSPOS"] = FSSPOS;
				FSSTUELI_EXT["FSSVAR"] = dwFSSTAMM["FSVAR"];
				FSSTUELI_EXT["FSSFARBE"] = strFSSFARBE;
				FSSTUELI_EXT["FSSGROE"] = strFSSGROE;
				// The flag defaults to T and becomes F for the fabric choice; btnRefreshAB_Click
				// later uses it to pick WDECK or FDECK output.
				FSSTUELI_EXT["FSSMATKZ"] = "T";
				if (cbWTYE.Text.Trim() == "面料") {
					FSSTUELI_EXT["FSSMATKZ"] = "F";
				}
				FSSTUELI_EXT["FSSMART"] = dwSFSSTAMM["FSART"];
				FSSTUELI_EXT["FSSMVAR"] = dwSFSSTAMM["FSVAR"];
				FSSTUELI_EXT["FSSPOSTYP"] = "M";
				FSSTUELI_EXT["FSSMFARBE"] = strFSSMFARBE;
				FSSTUELI_EXT["FSSMGROE"] = strFSSMGROE;
				// Quantity is stored times 1000 and wastage times 100, so 1.5 becomes 1500 and 3
				// becomes 300. Non-numeric input throws FormatException, which is logged.
				FSSTUELI_EXT["FSSVERBR"] = Convert.ToDecimal(txtSQTY.Text) * 1000;
				FSSTUELI_EXT["FSSVERL"] = Convert.ToDecimal(txtSWASTAGE.Text) * 100;
				string strFSSVBME = cbSMEEH.Text.Trim();
				FSSTUELI_EXT["FSSVBME"] = Helpers.Helper.Left(strFSSVBME + "    ", 3);
				// The fixed factor 000001000000 is later multiplied by 0.000001 in
				// btnRefreshAB_Click, giving 1.
				FSSTUELI_EXT["FSSVBFKT"] = "000001000000";
				// The unit group is 1 by default, 2 for M and 4 for KG. The comparison is on the
				// trimmed, case-sensitive text, before padding.
				FSSTUELI_EXT["FSSVBGRP"] = "1";
				if (strFSSVBME == "M") {
					FSSTUELI_EXT["FSSVBGRP"] = "2";
				}
				if (strFSSVBME == "KG") {
					FSSTUELI_EXT["FSSVBGRP"] = "4";
				}
				// Accepting the row right away makes it count in later duplicate checks and
				// position lookups.
				dtx.Rows.Add(FSSTUELI_EXT);
				dtx.AcceptChanges();
				// Each converted row is saved with "50.24"; the message ends up naming the last
				// saved row.
				System.Data.DataSet res = m_Data.Convert2FSSTUELI(FSSTUELI_EXT);
				foreach (System.Data.DataRow dr in res.Tables[0].Rows) {
					m_Data.INTEXDBC.SaveFSSTUELI(dr, "50.24");
					dwBOM = dr;
					txtMessage.Text = dwBOM["FSSART"].ToString() + dwBOM["FSSPOS"].ToString() + "已经插入新的原料!";
				}
			} catch (System.Exception ex) {
				ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
			}
		}
		private void btnQueryFS05_Click(object sender, System.Windows.RoutedEventArgs e) {
			try {
			} catch (System.Exception ex) {
				ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
			}
		}
		/// <summary>
		/// Expands every appended line against the ABPOS rows of the selected order and saves the
		/// demand. It needs FSSTUELI_EXT to exist, that is, after at least one append.
		/// </summary>
		private void btnRefreshAB_Click(object sender, System.Windows.RoutedEventArgs e) {
			try {
				System.Data.DataSet dsx = null;
				if (this.dwABPOS == null) {
					System.Windows.MessageBox.Show("请选择生产单！");
					return;
				}
				this.txtMessage.Text = "";
				System.Data.DataTable dt1 = null;
				string cADMAT = "";
				string cADVAR = "";
				string cADFARBE = "";
				string cADGROE = "";
				dt1 = this.SetProd.Tables["FSSTUELI_EXT"];
				// One scratch row is reused for every line; its values are overwritten each pass
				// and it is never added to a table.
				System.Data.DataRow FSSTUELI_EXT = dt1.NewRow();
				// Picks every ABPOS row that shares ABPAUFKRS and ABPAUFLFD with the selected
				// position, so all positions of that order and sequence are processed.
				System.Data.EnumerableRowCollection<System.Data.DataRow> rows = SetProd.ABPOS.AsEnumerable()
						.Where(row => row["ABPAUFKRS"].ToString() == this.dwABPOS["ABPAUFKRS"].ToString () &&
						row["ABPAUFLFD"].ToString() == this.dwABPOS["ABPAUFLFD"].ToString());
				foreach (System.Data.DataRow dr in rows) {
					cADMAT = dr["ABPART"].ToString();
					cADVAR = dr["ABPVAR"].ToString();
					cADFARBE = dr["ABPFARBE"].ToString();
					cADGROE = dr["ABPGROE"].ToString();
					foreach (System.Data.DataRow drx in dt1.Rows) {
						FSSTUELI_EXT.ItemArray = drx.ItemArray;
						string strFSSVAR = FSSTUELI_EXT["FSSVAR"].ToString();
						string strFSSFARBE = FSSTUELI_EXT["FSSFARBE"].ToString().Trim();
						string strFSSGROE = FSSTUELI_EXT["FSSGROE"].ToString();
						string strFSSAUFM = FSSTUELI_EXT["FSSAUFM"].ToString();
						string strFSSVERP = FSSTUELI_EXT["FSSVERP"].ToString();
						string strFSSPOSTYP = FSSTUELI_EXT["FSSPOSTYP"].ToString();
						string strFSSPOS = FSSTUELI_EXT["FSSPOS"].ToString();
						string FSSMATKZ = FSSTUELI_EXT["FSSMATKZ"].ToString();
						string strFSSMART = FSSTUELI_EXT["FSSMART"].ToString();
						string strFSSMVAR = FSSTUELI_EXT["FSSMVAR"].ToString();
						string strFSSMFARBE = FSSTUELI_EXT["FSSMFARBE"].ToString();
						string strFSSMGROE = FSSTUELI_EXT["FSSMGROE"].ToString();
						string strFSSVERBR = FSSTUELI_EXT["FSSVERBR"].ToString();
						string strFSSVBME = FSSTUELI_EXT["FSSVBME"].ToString();
						string strFSSVBFKT = FSSTUELI_EXT["FSSVBFKT"].ToString();
						string strFSSVERL = FSSTUELI_EXT["FSSVERL"].ToString();
						double z = 1;
						if (FSSMATKZ == "T") {
							z = 1;
						}
						// Effective consumption is VERBR × z × VBFKT × 0.000001 × (1 + VERL ×
						// 0.0001). For example, 1500, 000001000000 and 300 give 1500 × 1 × 1.03 =
						// 1545.
						strFSSVERBR = (
							Convert.ToDouble(strFSSVERBR) * z * Convert.ToDouble(strFSSVBFKT) * 0.000001 *
							(1 + Convert.ToDouble(strFSSVERL) * 0.0001)).ToString();
						FSSTUELI_EXT["FSSVERBR"] = strFSSVERBR;
						ReflectionStudio.Core.Events.EventDispatcher.Instance.RaiseStatus("处理原料需求" + strFSSMART + strFSSMVAR + strFSSMFARBE,
							ReflectionStudio.Core.Events.StatusEventType.RunningProgress);
						System.Data.DataRow dwWDECK = null;
						// SetExt is emptied first so that it holds only the current line when a
						// conversion runs.
						if (m_Data.SetExt.Tables.Contains("FSSTUELI_EXT")) {
							this.m_Data.SetExt.Tables["FSSTUELI_EXT"].Clear();
						}
						System.Data.DataTable dt = dt1.Clone();
						System.Data.DataRow dwx = dt.NewRow();
						dwx.ItemArray = FSSTUELI_EXT.ItemArray;
						// A color of "*" means any color, so the child color is taken from the
						// order position.
						if (strFSSFARBE.Trim() == "*") {
							dwx["FSSMFARBE"] = cADFARBE;
						}
						dt.Rows.Add(dwx);
						this.m_Data.SetExt.Merge(dt);
						// A blank or "*" color or size matches every position; any other value
						// must equal the position's. The line is merged into SetExt before this
						// test.
						if (strFSSFARBE.Trim() != "" && strFSSFARBE.Trim() != "*" && strFSSFARBE.Trim() != cADFARBE.Trim()) {
							continue;
						}
						if (strFSSGROE.Trim() != "" && strFSSGROE.Trim() != "*" && strFSSGROE.Trim() != cADGROE.Trim()) {
							continue;
						}
						// Only the ABPOS row is passed to the conversion; the prepared line is
						// reachable through m_Data.SetExt. Flags other than F and T save nothing.
						switch (FSSMATKZ) {
							case "F":
								dsx = this.m_Data.Convert2WDECK(dr);
								foreach (System.Data.DataRow drxx in dsx.Tables[0].Rows) {
									this.m_Data.INTEXDBC.SaveWDECK(drxx, "50.24");
								}
								break;
							case "T":
								dsx = this.m_Data.Convert2FDECKB(dr);
								foreach (System.Data.DataRow drxx in dsx.Tables[0].Rows) {
									this.m_Data.INTEXDBC.SaveFDECK(drxx, "50.24");
									txtMessage.Text = drxx["FDAUFKRS"].ToString() + drxx["FDAUFLFD"].ToString() + drxx["FDAUFPOS"].ToString() + "已经插入新的原料需求!";
								}
								break;
						}
					}
				}
			} catch (System.Exception ex) {
				ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
			} finally {
				ReflectionStudio.Core.Events.EventDispatcher.Instance.RaiseStatus("处理原料需求完成",
					ReflectionStudio.Core.Events.StatusEventType.StopProgress);
			}
		}
	}
	/// <summary>
	/// Carries a quantity for one line, color and size combination.
	/// </summary>
	public class SizeColorMatrix {
		public string Line {
			get; set;
		}

		public string Color {
			get; set;
		}

		public string Size {
			get; set;
		}

		public int Qty {
			get; set;
		}
	}
}
