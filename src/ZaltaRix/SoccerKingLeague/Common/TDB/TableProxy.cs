using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace ZaltaRix.SoccerKingLeague.Common.TDB
{
	/// <summary>
	/// Reads the rows of one table from the table archive into its proxy.
	/// </summary>
	internal interface ITableProxy
	{
		void ReadRows(BinaryReader reader);
	}

	/// <summary>
	/// The rows of one table, keyed by the row id (the table's first column), in table order.
	/// </summary>
	public class TableProxy<T> : ITableProxy where T : new()
	{
		private Dictionary<int, T> _rows = new Dictionary<int, T>();
		private List<T> _row_list = new List<T>();

		/// <summary>
		/// A new list of every row in table order on each call, so callers may sort it.
		/// </summary>
		public List<T> Values
		{
			get { return new List<T>(_row_list); }
		}

		public bool TryGetValue(int id, out T row)
		{
			return _rows.TryGetValue(id, out row);
		}

		/// <summary>
		/// Layout of one table after its name: Int32 column count; per column its name (string) and
		/// its type (byte 'i' Int32, 'f' Single, 's' string); Int32 row count; per row one value per
		/// column. A column is stored in the row field of the same name, converted to the field's
		/// type; a column with no such field only gives its value to the key when it is the first.
		/// </summary>
		void ITableProxy.ReadRows(BinaryReader reader)
		{
			int column_count = reader.ReadInt32();
			FieldInfo[] fields = new FieldInfo[column_count];
			byte[] types = new byte[column_count];
			for (int c = 0; c < column_count; ++c)
			{
				fields[c] = typeof(T).GetField(reader.ReadString());
				types[c] = reader.ReadByte();
			}

			int row_count = reader.ReadInt32();
			for (int r = 0; r < row_count; ++r)
			{
				T row = new T();
				int id = 0;
				for (int c = 0; c < column_count; ++c)
				{
					object value = ReadValue(reader, types[c]);
					if (c == 0)
					{
						id = Convert.ToInt32(value, CultureInfo.InvariantCulture);
					}

					if (fields[c] != null)
					{
						fields[c].SetValue(row, Convert.ChangeType(value, fields[c].FieldType, CultureInfo.InvariantCulture));
					}
				}

				_rows.Add(id, row);
				_row_list.Add(row);
			}
		}

		private static object ReadValue(BinaryReader reader, byte type)
		{
			switch ((char)type)
			{
				case 'i':
					return reader.ReadInt32();
				case 'f':
					return reader.ReadSingle();
				case 's':
					return reader.ReadString();
				default:
					throw new InvalidDataException("unknown column type " + type);
			}
		}
	}
}
