namespace ObriRio
{
	public struct FFB
	{
		/// <summary>
		/// Damper strength ceiling of 10000, so 50 percent corresponds to 5000.
		/// </summary>
		public const int MAX_DAMPER_STRENGTH = 10000;
	};	//	End of Struct FFB *///
}
