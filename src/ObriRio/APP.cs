namespace ObriRio
{
	// Token: 0x02000211 RID: 529
	public struct APP
	{
		// Token: 0x04001476 RID: 5238
		public const string APP_NAME = "VelvaLio";

		// Token: 0x04001477 RID: 5239
		public static string VERSIONAPPENDIX = " Missed shift test";

		// Token: 0x04001478 RID: 5240
		public static string APP_VERSION = PCUtilDirectoriesAndFiles.GetVersion();

		// Token: 0x04001479 RID: 5241
		public const int MIN_DRIVER_VERSION = 453;

		// Token: 0x0400147A RID: 5242
		public const string MIN_DRIVER_VERSION_MSI = "8.46.3";

		// Token: 0x0400147B RID: 5243
		public const short MAX_ROTATION_STARTING_FW664 = 2530;

		// Token: 0x0400147C RID: 5244
		public const int MIN_FIRMWARE_VERSION_2520_ROTATION = 664;
	}
}
