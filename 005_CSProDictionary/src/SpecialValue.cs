namespace CSPro.Dictionary
{
	public enum SpecialValue
	{
		/// <summary>
		/// Being zero, NOT_SPECIAL is what any default-initialized SpecialValue holds.
		/// </summary>
		NOT_SPECIAL = 0,
		MISSING     = 1,
		NOTAPPL     = 2,
		DEFAULT     = 3,
		REFUSED     = 4
	}
}
