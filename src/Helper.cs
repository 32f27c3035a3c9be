namespace WPFExcelReport.Helpers {
	public static class Helper {
		/// <summary>
		/// The first length characters, or the whole string when it is shorter.
		/// </summary>
		public static string Left(string str, int length) {
			if (str.Length > length) return str.Substring(0, length);
			else return str;
		}
		/// <summary>
		/// The next number as a string: 1 + the largest value of numberColumn, compared as Int64, among
		/// the rows whose keyColumn equals keyValue; "1" when there are none.
		/// </summary>
		public static string GetMaxRowNum(System.Data.DataTable tb, string keyColumn, string keyValue, string numberColumn) {
			long max = 0;
			foreach (System.Data.DataRow dr in tb.Rows) {
				if (dr[keyColumn].ToString() == keyValue) {
					max = System.Math.Max(max, System.Convert.ToInt64(dr[numberColumn]));
				}
			}
			return (max + 1).ToString();
		}
	}
}
