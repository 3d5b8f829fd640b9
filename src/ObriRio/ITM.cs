/*
 * Holds ITM integer constants: a subscription cap and two display ids.
 */
namespace ObriRio
{
	public struct ITM
	{
		public const int MAX_SUBSCRIPTIONS = 16;

		public struct DEVICE_DISPLAY_ID
		{
			public const int DD = 1;
			public const int BME = 3;
		}
	};
}
