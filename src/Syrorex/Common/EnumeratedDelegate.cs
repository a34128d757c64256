using System;
using System.Collections.Generic;

namespace Syrorex.Common
{
	/// <summary>
	/// One delegate per value of an enum, given in the order of the values (lowest first).
	/// CurrentMode picks the value and CurrentFunction is its delegate.
	/// </summary>
	public class EnumeratedDelegate<TEnum, TDelegate> where TEnum : struct, Enum
	{
		private Dictionary<TEnum, TDelegate> dic_delegate = new Dictionary<TEnum, TDelegate>();

		public TEnum CurrentMode { get; set; }

		public TDelegate CurrentFunction
		{
			get { return dic_delegate[CurrentMode]; }
		}

		/// <summary>
		/// Delegates beyond the number of enum values are ignored; a value without a delegate
		/// throws when it is the current mode.
		/// </summary>
		public EnumeratedDelegate(params TDelegate[] per_value)
		{
			TEnum[] values = (TEnum[])Enum.GetValues(typeof(TEnum));

			for (int i = 0; i < values.Length && i < per_value.Length; i++)
			{
				dic_delegate[values[i]] = per_value[i];
			}
		}
	}
}
