namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	// The text tables: a row id (not a field) and the text in Korean and English.

	public class TableStringDoctor
	{
		public string korean;
		public string english;
	}

	public class TableStringItem
	{
		public string korean;
		public string english;
	}

	public class TableStringLeague
	{
		public string korean;
		public string english;
	}

	public class TableStringLoading
	{
		public string korean;
		public string english;
	}

	public class TableStringLocalachieve
	{
		public string korean;
		public string english;
	}

	public class TableStringPlayer
	{
		public string korean;
		public string english;
	}

	public class TableStringShop
	{
		public string korean;
		public string english;
	}

	public class TableStringStage
	{
		public string korean;
		public string english;
	}

	public class TableStringTrainer
	{
		public string korean;
		public string english;
	}

	public class TableStringTutorial
	{
		public string korean;
		public string english;
	}

	public class TableStringUi
	{
		public string korean;
		public string english;
	}

	public class TableStringUitext
	{
		public string korean;
		public string english;
	}

	public class TableStringmission
	{
		public string korean;
		public string english;
	}

	/// <summary>
	/// A line of the team doctor's talk; next_string_id is the next line of the chain, 0 ends it.
	/// </summary>
	public class TableStringTalk
	{
		public int string_id;
		public int next_string_id;
		public string korean;
		public string english;
	}
}
