namespace CrashRecovery
{
	/// <summary>
	/// Holds a pair of values
	/// </summary>
	public struct Pair<TKey, TValue>
	{
		#region Private data members

		/// <summary>
		/// A struct, so copies are independent and setting Key or Value changes only this copy.
		/// </summary>
		TKey key;
		TValue value;

		#endregion Private data members

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public Pair(TKey valT, TValue valV)
		{
			// A default Pair skips this constructor, leaving both fields at their type defaults,
			// such as null or zero.
			this.key = valT;
			this.value = valV;
		}
		#endregion Constructors

		#region Public properties

		/// <summary>
		/// Pair key
		/// </summary>
		public TKey Key
		{
			get { return this.key; }
			set { this.key = value; }
		}
		
		/// <summary>
		/// Pair value
		/// </summary>
		public TValue Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		#endregion Public properties
	}
}
