namespace WSEnum.Properties
{
	using System.Configuration;

	/// <summary>
	/// The site's settings, read from the applicationSettings section of Web.config.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// "type,assembly" of the FileTransferManager to create; null for the default one.
		/// </summary>
		[ApplicationScopedSetting]
		public string FileTransferManager
		{
			get { return (string)this["FileTransferManager"]; }
		}

		[ApplicationScopedSetting]
		[DefaultSettingValue("20")]
		public int HibernateInactivityMinutes
		{
			get { return (int)this["HibernateInactivityMinutes"]; }
		}

		[ApplicationScopedSetting]
		[DefaultSettingValue("60")]
		public int MaxInactivityMinutes
		{
			get { return (int)this["MaxInactivityMinutes"]; }
		}
	}
}
