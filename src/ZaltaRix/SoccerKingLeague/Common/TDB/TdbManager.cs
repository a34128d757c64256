/*
 * Holds the game's data tables in memory and fills them from one binary archive stream. Each
 * public field is a TableProxy named after its row class. LoadClassBinaryTable reads a table name
 * from the stream, finds the field of that name by reflection and lets that proxy read the rows
 * that follow. The archive, not the field order, therefore decides which tables are loaded and in
 * what order. Afterwards lookups go through each proxy's TryGetValue or Values.
 */
using System.IO;
using System.Reflection;
using System.Text;

using ZaltaRix.SoccerKingLeague.Common.TableObject;

namespace ZaltaRix.SoccerKingLeague.Common.TDB
{
	/// <summary>
	/// Every table of the game, each under the name of its row class. A table that the archive does
	/// not hold stays empty.
	/// </summary>
	public class TdbManager
	{
		/// <summary>
		/// Each field name must equal the table name written in the archive, since loading matches
		/// by name; if a field is renamed, GetField returns null for that table and the load
		/// throws.
		/// </summary>
		public TableProxy<TableAchieve> TableAchieve = new TableProxy<TableAchieve>();
		public TableProxy<TableCustommission> TableCustommission = new TableProxy<TableCustommission>();
		public TableProxy<TableDailymission> TableDailymission = new TableProxy<TableDailymission>();
		public TableProxy<TableDoctor> TableDoctor = new TableProxy<TableDoctor>();
		public TableProxy<TableGooglePurchase> TableGooglePurchase = new TableProxy<TableGooglePurchase>();
		public TableProxy<TableItem> TableItem = new TableProxy<TableItem>();
		public TableProxy<TableLeague> TableLeague = new TableProxy<TableLeague>();
		public TableProxy<TableLocalachieve> TableLocalachieve = new TableProxy<TableLocalachieve>();
		public TableProxy<TableLoginreward> TableLoginreward = new TableProxy<TableLoginreward>();
		public TableProxy<TableMissionreward> TableMissionreward = new TableProxy<TableMissionreward>();
		public TableProxy<TableNodamagereward> TableNodamagereward = new TableProxy<TableNodamagereward>();
		public TableProxy<TablePlayer> TablePlayer = new TableProxy<TablePlayer>();
		public TableProxy<TableReward> TableReward = new TableProxy<TableReward>();
		public TableProxy<TableShopEnergy> TableShopEnergy = new TableProxy<TableShopEnergy>();
		public TableProxy<TableShopPackage> TableShopPackage = new TableProxy<TableShopPackage>();
		public TableProxy<TableStage> TableStage = new TableProxy<TableStage>();
		public TableProxy<TableStringDoctor> TableStringDoctor = new TableProxy<TableStringDoctor>();
		public TableProxy<TableStringItem> TableStringItem = new TableProxy<TableStringItem>();
		public TableProxy<TableStringLeague> TableStringLeague = new TableProxy<TableStringLeague>();
		public TableProxy<TableStringLoading> TableStringLoading = new TableProxy<TableStringLoading>();
		public TableProxy<TableStringLocalachieve> TableStringLocalachieve = new TableProxy<TableStringLocalachieve>();
		public TableProxy<TableStringPlayer> TableStringPlayer = new TableProxy<TableStringPlayer>();
		public TableProxy<TableStringShop> TableStringShop = new TableProxy<TableStringShop>();
		public TableProxy<TableStringStage> TableStringStage = new TableProxy<TableStringStage>();
		public TableProxy<TableStringTalk> TableStringTalk = new TableProxy<TableStringTalk>();
		public TableProxy<TableStringTrainer> TableStringTrainer = new TableProxy<TableStringTrainer>();
		public TableProxy<TableStringTutorial> TableStringTutorial = new TableProxy<TableStringTutorial>();
		public TableProxy<TableStringUi> TableStringUi = new TableProxy<TableStringUi>();
		public TableProxy<TableStringUitext> TableStringUitext = new TableProxy<TableStringUitext>();
		public TableProxy<TableStringmission> TableStringmission = new TableProxy<TableStringmission>();
		public TableProxy<TableTrainer> TableTrainer = new TableProxy<TableTrainer>();

		/// <summary>
		/// Reads the decompressed table archive: Int32 table count, then per table its name (a
		/// BinaryReader string, the name of the member above) and its rows (see TableProxy).
		/// leave_open false closes the stream when reading ends.
		/// </summary>
		public void LoadClassBinaryTable(Stream stream, bool leave_open)
		{
			// UTF8 must match how the archive wrote its length-prefixed strings, or table and
			// column names will not match any field.
			using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, leave_open))
			{
				int table_count = reader.ReadInt32();
				// Tables are read back to back from one stream, so each ReadRows must consume
				// exactly its own table's bytes for the next name to line up. An unknown column
				// type throws and stops the load, and tables read before it stay filled.
				for (int t = 0; t < table_count; ++t)
				{
					// GetField finds public instance fields only; for an unknown name it returns
					// null, and GetValue on the next line then throws NullReferenceException.
					FieldInfo table_field = typeof(TdbManager).GetField(reader.ReadString());
					ITableProxy table = (ITableProxy)table_field.GetValue(this);
					// Rows are added to the existing proxy rather than replacing it. Loading into
					// the same manager twice, or a table name repeated in the archive, therefore
					// throws ArgumentException at the first repeated row id.
					table.ReadRows(reader);
				}
			}
		}
	}
}
