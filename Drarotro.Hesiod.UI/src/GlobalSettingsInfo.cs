namespace Drarotro.Hesiod.UI
{
	/// <summary>
	/// The notification settings are static, so creating any instance resets them for the whole
	/// process to active, empty addresses and the localized default subject.
	/// </summary>
	public sealed class GlobalSettingsInfo
	{
		/// <summary>
		/// Name of the config file of DRAROTRO Windows Services
		/// </summary>
		public const string CONFIG_FILE = "Drarotro.Hesiod.WindowsService.exe.config";

		/// <summary>
		/// Name of DRAROTRO Windows Service
		/// </summary>
		public const string SERVICENAME = "DrarotroWindowsService200";

		/// <summary>
		/// Is notification active
		/// </summary>
		public static bool NotificationActive{get;set;}
		/// <summary>
		/// The destination mail address
		/// </summary>
		public static string NotificationTo{get;set;}
		/// <summary>
		/// The mail address of the sender
		/// </summary>
		public static string NotificationFrom{get;set;}
		/// <summary>
		/// Subject for the notification mail
		/// </summary>
		public static string NotificationSubject{get;set;}

		/// <summary>
		/// Use default configuration
		/// </summary>
		public static bool UseConfigurationByDefault{get;set;}


		/// <summary>
		/// Default constructor
		/// </summary>
		public GlobalSettingsInfo()
		{
			// These defaults are written only by the constructor; until one instance exists, the
			// static properties keep the type defaults, false and null.
			NotificationActive		= true;
			NotificationTo			= "";
			NotificationFrom		= "";
			NotificationSubject		= Properties.Resources.RES_Notification_SubjectDefault;
		}
	}
}
