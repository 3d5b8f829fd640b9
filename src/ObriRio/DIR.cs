using System;

namespace ObriRio
{
	// Token: 0x02000213 RID: 531
	public struct DIR
	{
		// Token: 0x040014C6 RID: 5318
		public const string IMAGEFOLDER = "image";

		// Token: 0x040014C7 RID: 5319
		public const string STEAMAPPSFOLDER = "SteamApps";

		// Token: 0x040014C8 RID: 5320
		public const string EVENTSCRAPERFOLDER = "tools\\EventViewerScraper";

		// Token: 0x040014C9 RID: 5321
		public const string DLLFOLDER = "dll";

		// Token: 0x040014CA RID: 5322
		public const string BACKGROUNDFOLDER = "background";

		// Token: 0x040014CB RID: 5323
		public const string PLUGIN = "plugin";

		// Token: 0x040014CC RID: 5324
		public const string WHEELBASEFOLDER = "image\\WheelDevice\\Base\\";

		// Token: 0x040014CD RID: 5325
		public const string OLDWHEELBASEFOLDER = "image\\WheelDevice\\Base\\OldFrontView\\";

		// Token: 0x040014CE RID: 5326
		public const string WHEELRIMFOLDER = "image\\WheelDevice\\Rim\\";

		// Token: 0x040014CF RID: 5327
		public const string WHEELPEDALFOLDER = "image\\WheelDevice\\Pedal\\";

		// Token: 0x040014D0 RID: 5328
		public const string WHEELSHIFTERFOLDER = "image\\WheelDevice\\Shifter\\";

		// Token: 0x040014D1 RID: 5329
		public const string WHEELHANDBRAKEFOLDER = "image\\WheelDevice\\Handbrake\\";

		// Token: 0x040014D2 RID: 5330
		public const string RECOMMENDEDPROFILES = "recommendedProfiles\\";

		// Token: 0x040014D3 RID: 5331
		public const string GAMEICONSFOLDER = "image\\GameIcons\\";

		// Token: 0x040014D4 RID: 5332
		public static string INSTALLATIONXMLFOLDER = AppDomain.CurrentDomain.BaseDirectory + "xml";

		// Token: 0x040014D5 RID: 5333
		public static string APPDATAXMLFOLDER = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Jalnerio\\VelvaLio\\xml";

		// Token: 0x040014D6 RID: 5334
		public static string LOGFOLDER = Environment.GetEnvironmentVariable("PUBLIC") + "\\VelvaLio Logs";

		// Token: 0x040014D7 RID: 5335
		public static string DOCUMENTSFOLDER = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		// Token: 0x040014D8 RID: 5336
		public static string UPDATEFOLDER = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Jalnerio\\Update";

		// Token: 0x040014D9 RID: 5337
		public static string APPDATASETTINGSFOLDER = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Jalnerio\\VelvaLio\\settings";

		public const string REGPATHSOFTWAREGAMES = REGISTRY.SUBKEY.GAMES;

		// Token: 0x02000400 RID: 1024
		public struct GAMES
		{
			// Token: 0x0400280A RID: 10250
			public const string ACSETTINGSFOLDER = "Assetto Corsa Competizione\\Config";

			// Token: 0x0400280B RID: 10251
			public const string ACCSETTINGSFOLDER = "Assetto Corsa Competizione\\Config";

			// Token: 0x0400280C RID: 10252
			public const string AUTOMOBILISTAPLUGINFOLDER = "plugins";

			// Token: 0x0400280D RID: 10253
			public const string AUTOMOBILISTAUSERDATAFOLDER = "Automobilista\\userdata";

			// Token: 0x0400280E RID: 10254
			public const string AUTOMOBILISTASETTINGSFOLDER = "settings";

			// Token: 0x0400280F RID: 10255
			public const string DIRTRALLYSETTINGSFOLDER = "My Games\\Dirt Rally\\hardwaresettings";

			// Token: 0x04002810 RID: 10256
			public const string DIRTRALLY2SETTINGSFOLDER = "My Games\\DiRT Rally 2.0\\hardwaresettings";

			// Token: 0x04002811 RID: 10257
			public const string F12014SETTINGSFOLDER = "My Games\\F1 2014\\hardwaresettings";

			// Token: 0x04002812 RID: 10258
			public const string F12015SETTINGSFOLDER = "My Games\\F1 2015\\hardwaresettings";

			// Token: 0x04002813 RID: 10259
			public const string F12016SETTINGSFOLDER = "My Games\\F1 2016\\hardwaresettings";

			// Token: 0x04002814 RID: 10260
			public const string F12017SETTINGSFOLDER = "My Games\\F1 2017\\hardwaresettings";

			// Token: 0x04002815 RID: 10261
			public const string F12018SETTINGSFOLDER = "My Games\\F1 2018\\hardwaresettings";

			// Token: 0x04002816 RID: 10262
			public const string F12019SETTINGSFOLDER = "My Games\\F1 2019\\hardwaresettings";

			// Token: 0x04002817 RID: 10263
			public const string F12020SETTINGSFOLDER = "My Games\\F1 2020\\hardwaresettings";

			// Token: 0x04002818 RID: 10264
			public const string F12021SETTINGSFOLDER = "My Games\\F1 2021\\hardwaresettings";

			// Token: 0x04002819 RID: 10265
			public const string F12022SETTINGSFOLDER = "My Games\\F1 22\\hardwaresettings";

			// Token: 0x0400281A RID: 10266
			public const string F12023SETTINGSFOLDER = "My Games\\F1 23\\hardwaresettings";

			// Token: 0x0400281B RID: 10267
			public const string F12024SETTINGSFOLDER = "My Games\\F1 24\\hardwaresettings";

			// Token: 0x0400281C RID: 10268
			public const string F12024BETASETTINGSFOLDER = "My Games\\F1 24 Beta\\hardwaresettings";

			// Token: 0x0400281D RID: 10269
			public const string F12025SETTINGSFOLDER = "My Games\\F1 25\\hardwaresettings";

			// Token: 0x0400281E RID: 10270
			public const string F12025BETASETTINGSFOLDER = "My Games\\F1 25 Beta\\hardwaresettings";

			// Token: 0x0400281F RID: 10271
			public const string RRRESETTINGSFOLDER = "My Games\\SimBin\\RaceRoom Racing Experience\\UserData\\ControlSet";

			// Token: 0x04002820 RID: 10272
			public const string RFACTORPLUGINFOLDER = "plugins";

			// Token: 0x04002821 RID: 10273
			public const string RFACTOR2PLUGINFOLDER = "Bin32\\plugins";

			// Token: 0x04002822 RID: 10274
			public const string RFACTOR2PLUGIN64FOLDER = "Bin64\\plugins";

			// Token: 0x04002823 RID: 10275
			public const string GRID2019SETTINGSFOLDER = "My Games\\GRID (2019)\\hardwaresettings";

			// Token: 0x04002824 RID: 10276
			public const string WRCGENERATIONSSETTINGSFOLDER = "My Games\\WRCG";

			// Token: 0x04002825 RID: 10277
			public const string WRC23SETTINGSFOLDER = "My Games\\WRC\\telemetry";

			// Token: 0x04002826 RID: 10278
			public const string LMUPLUGINFOLDER = "\\plugins";

			// Token: 0x04002827 RID: 10279
			public const string GRIDSETTINGSFOLDER = "My Games\\GRID Autosport\\hardwaresettings";
		}
	}
}
