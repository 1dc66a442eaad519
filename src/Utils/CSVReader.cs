using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Utils
{
	public static class CSVReader
	{
		/// <summary>
		/// One dictionary a row, keyed by the header row's cells; a short row gets empty strings.
		/// Quoted cells may hold commas, line breaks and doubled quotes. Blank lines are skipped.
		/// </summary>
		public static List<Dictionary<string, object>> Read(TextAsset file)
		{
			List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
			List<List<string>> rows = Parse(file.text);

			if(rows.Count == 0)
			{
				return list;
			}

			List<string> header = rows[0];
			for(int r = 1; r < rows.Count; r++)
			{
				Dictionary<string, object> entry = new Dictionary<string, object>();
				for(int c = 0; c < header.Count; c++)
				{
					entry[header[c]] = (c < rows[r].Count) ? rows[r][c] : string.Empty;
				}
				list.Add(entry);
			}
			return list;
		}

		private static List<List<string>> Parse(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;

			text = text.TrimStart('\uFEFF');
			for(int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				if(quoted)
				{
					if(ch != '"')
					{
						cell.Append(ch);
					}
					else if(i + 1 < text.Length && text[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else
					{
						quoted = false;
					}
				}
				else if(ch == '"')
				{
					quoted = true;
				}
				else if(ch == ',')
				{
					row.Add(cell.ToString());
					cell.Length = 0;
				}
				else if(ch == '\n')
				{
					EndRow(rows, row, cell);
					row = new List<string>();
				}
				else if(ch != '\r')
				{
					cell.Append(ch);
				}
			}
			EndRow(rows, row, cell);
			return rows;
		}

		private static void EndRow(List<List<string>> rows, List<string> row, StringBuilder cell)
		{
			row.Add(cell.ToString());
			cell.Length = 0;
			if(row.Count > 1 || row[0].Trim().Length > 0)
			{
				rows.Add(row);
			}
		}
	}
}
