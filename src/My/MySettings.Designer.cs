using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace GSM_Interface_Boost.My
{
	[CompilerGenerated()]
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal sealed class MySettings : ApplicationSettingsBase
	{

		private static MySettings defaultInstance = ((MySettings)(Synchronized(new MySettings())));

		public static MySettings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[ApplicationScopedSetting()]
		[DefaultSettingValue("https://updates.example/GSM_Interface")]
		public string CT_FOLDER_MAJ
		{
			get
			{
				return ((string)(this["CT_FOLDER_MAJ"]));
			}
		}
	}
}
