// Stand-in for the report service (IntexReptServBLClient) and the Oracle database behind it, which can't
// be had here: a small working replacement on PostgreSQL through Npgsql. It runs the commands that the
// program sends with their :NAME parameters and returns what the database gives.
namespace WPFExcelReport {
	public class IntexReptServBLClient {
		/// <summary>
		/// The database, named by the setting INTEXDB, with a default for this machine.
		/// </summary>
		public static readonly string ConnectionString = System.Environment.GetEnvironmentVariable("INTEXDB")
			?? "Host=localhost;Username=intex;Password=intex;Database=intex";
		private string connectionString;
		public IntexReptServBLClient(string connectionString) {
			this.connectionString = connectionString;
			foreach (System.Data.DataTable tb in new INTEX.DataBase.SETINTEXDB().Tables) {
				string columns = "";
				foreach (System.Data.DataColumn dc in tb.Columns) {
					columns += (columns == "" ? "" : ", ") + dc.ColumnName + " text";
				}
				this.Run(new Npgsql.NpgsqlCommand("CREATE TABLE IF NOT EXISTS " + tb.TableName + " (" + columns + ")"));
			}
		}
		/// <summary>
		/// Runs the command and returns its result, column names in capitals as Oracle gives them.
		/// </summary>
		public System.Data.DataSet Execute(System.Data.OracleClient.OracleCommand or1) {
			Npgsql.NpgsqlCommand cmd = new Npgsql.NpgsqlCommand(or1.CommandText);
			foreach (System.Data.OracleClient.OracleParameter p in or1.Parameters) {
				cmd.Parameters.AddWithValue(p.ParameterName.TrimStart(':'), p.Value ?? System.DBNull.Value);
			}
			return this.Run(cmd);
		}
		private System.Data.DataSet Run(Npgsql.NpgsqlCommand cmd) {
			System.Data.DataSet setReturn = new System.Data.DataSet();
			using (Npgsql.NpgsqlConnection conn = new Npgsql.NpgsqlConnection(this.connectionString)) {
				conn.Open();
				cmd.Connection = conn;
				new Npgsql.NpgsqlDataAdapter(cmd).Fill(setReturn);
			}
			foreach (System.Data.DataTable tb in setReturn.Tables) {
				foreach (System.Data.DataColumn dc in tb.Columns) {
					dc.ColumnName = dc.ColumnName.ToUpperInvariant();
				}
			}
			return setReturn;
		}
	}
}
