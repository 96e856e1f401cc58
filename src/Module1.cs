/*
 * Checks that the main executable and a local version.log sit in the working directory and are not
 * locked, then reads the local version and compares it with the version.log in the settings
 * folder. If the remote one is newer and the user agrees, the files listed in the remote maj.txt
 * are downloaded. Main drives every step: FC_FILE_TEST_EXIST and FC_TEST_FILE_OPEN gate startup,
 * and FC_COPY_DIR does the download. Any failure after the gates is shown to the user, and the
 * executable is still started.
 */
using System;
using System.Net;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace GSM_Interface_Boost
{
	[StandardModule]
	sealed class Module1
	{
		public const string CT_EXTENSION_FILE = "exe";
		public const string CT_FILE_NAME = "GSM_Interface";
		/// <summary>
		/// Base folder for the remote version.log and maj.txt, read once from application settings.
		/// </summary>
		public static readonly string CT_FOLDER_MAJ = My.MySettings.Default.CT_FOLDER_MAJ;

		[STAThread]
		public static void Main()
		{
			string filepath = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + CT_FILE_NAME + "." + CT_EXTENSION_FILE;
			string filepathmaj = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "version.log";

			Console.WriteLine(filepath);
			Console.WriteLine(filepathmaj);

			try
			{
				// Environment.Exit ends the process here, so the catch below never runs for these
				// gates.
				if (FC_FILE_TEST_EXIST(filepath) == 0)
				{
					Interaction.MsgBox("Le fichier " + filepath + " est introuvable.", MsgBoxStyle.Critical | MsgBoxStyle.SystemModal, "ALDAFEN");
					Interaction.MsgBox("L'application va devoir s'arrêter.", MsgBoxStyle.Critical | MsgBoxStyle.SystemModal, "ALDAFEN");
					System.Environment.Exit(0);
				}

				if (FC_TEST_FILE_OPEN(filepath) == true)
				{
					Interaction.MsgBox("Le fichier " + filepath + " est déjà ouvert...", MsgBoxStyle.Critical | MsgBoxStyle.SystemModal, "ALDAFEN");
					Interaction.MsgBox("Opération annulée.", MsgBoxStyle.Information | MsgBoxStyle.SystemModal, "ALDAFEN");
					System.Environment.Exit(0);
				}
				if (FC_FILE_TEST_EXIST(filepathmaj) == 0)
				{
					Interaction.MsgBox("Le fichier " + filepathmaj + " est introuvable.", MsgBoxStyle.Critical | MsgBoxStyle.SystemModal, "ALDAFEN");
					Interaction.MsgBox("L'application va devoir s'arrêter.", MsgBoxStyle.Critical | MsgBoxStyle.SystemModal, "ALDAFEN");
					System.Environment.Exit(0);
				}

				if (FC_TEST_FILE_OPEN(filepathmaj) == true)
				{
					Interaction.MsgBox("Le fichier " + filepathmaj + " est déjà ouvert...", MsgBoxStyle.Critical | MsgBoxStyle.SystemModal, "ALDAFEN");
					Interaction.MsgBox("Opération annulée.", MsgBoxStyle.Information | MsgBoxStyle.SystemModal, "ALDAFEN");
					System.Environment.Exit(0);
				}

				var myStreamReader = new System.IO.StreamReader(filepathmaj);
				// version.log lines are expected to be: version (such as "1.2.3"), install folder,
				// URL; a missing or unparsable line throws and skips the update.
				var localVersion = new System.Version(myStreamReader.ReadLine());
				string localdirectoryinstall = myStreamReader.ReadLine();
				string directoryinstallmaj;
				string localurl = myStreamReader.ReadLine();
				string urlmaj;
				myStreamReader.Close();

				System.Version versionmaj;
				bool sameurl = false;
				// The remote URL does not depend on localurl, so a first mismatch updates localurl
				// and the second pass matches, ending after two downloads unless the remote file
				// changes meanwhile.
				do
				{
					
					var webClient = new WebClient();
					urlmaj = CT_FOLDER_MAJ + System.IO.Path.DirectorySeparatorChar + "version.log";
					// Stripping "\r" turns CRLF into LF so the split yields clean lines.
					string onlineVersion = webClient.DownloadString(urlmaj).Replace("\r", "");
					Console.WriteLine(CT_FOLDER_MAJ + System.IO.Path.DirectorySeparatorChar + "version.log");
					string[] str;
					str = Strings.Split(onlineVersion, "\n");
					versionmaj = new System.Version(str[0]);
					directoryinstallmaj = str[1];
					string lurlmaj = str[2];


					if (string.Compare(lurlmaj, localurl) != 0)
					{

						Console.WriteLine(lurlmaj);
						Console.WriteLine(localurl);
						localurl = lurlmaj;
					}
					else
					{
						sameurl = true;
					}
				}
				while (sameurl == false);

				// For example, local 1.2.3 against remote 1.3.0 gives a negative CompareTo, so the
				// user is asked.
				if (localVersion.CompareTo(versionmaj) < 0)
				{

					MsgBoxResult msgBoxResult = Interaction.MsgBox("Current version : " +localVersion.Major.ToString() + "."+localVersion.Minor.ToString()+"."+localVersion.Build.ToString() + 
						". and Last version : "+versionmaj.Major.ToString() + "."+versionmaj.Minor.ToString()+"."+versionmaj.Build.ToString() +
						"\rDo you want to download this latest version ?", MsgBoxStyle.Question | MsgBoxStyle.YesNo, "Confirm");
					if (msgBoxResult == MsgBoxResult.Yes)
					{
						FC_COPY_DIR(CT_FOLDER_MAJ, System.IO.Directory.GetCurrentDirectory());
						Interaction.MsgBox("Update completed", MsgBoxStyle.OkOnly);
					}

				}
			}
			catch (Exception ex)
			{
				// Network, parse and missing-line errors all land here, and startup still
				// continues.
				Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly);
			}

			Console.WriteLine(filepath);

			// Starts the checked executable, then ends this process.
			Interaction.Shell(filepath, AppWinStyle.NormalFocus);
			System.Environment.Exit(0);
		}

		private static void FC_COPY_DIR(string fromDirPath, string toDirPath)
		{

			Console.WriteLine("FC_COPY");
			if (toDirPath[toDirPath.Length - 1] != System.IO.Path.DirectorySeparatorChar)
			{
				toDirPath = toDirPath + System.IO.Path.DirectorySeparatorChar;
				Console.WriteLine("FC : " + toDirPath);
			}

			string lsListOfFiles;
			var webClient = new WebClient();
			// maj.txt holds one relative file name per line.
			lsListOfFiles = webClient.DownloadString(fromDirPath + System.IO.Path.DirectorySeparatorChar + "maj.txt");


			foreach (string lsCurrentFile in Strings.Split(lsListOfFiles, "\n"))
			{
				try
				{
					// The target is the bare listed name, so a relative name resolves against the
					// process working directory; a failure on one file is reported and the loop
					// goes on to the next.
					webClient.DownloadFile(fromDirPath + System.IO.Path.DirectorySeparatorChar + lsCurrentFile.Trim('\r'), lsCurrentFile.Trim('\r'));
					Console.WriteLine("FROM : " + fromDirPath + System.IO.Path.DirectorySeparatorChar +lsCurrentFile.Trim('\r') + " TO : " + lsCurrentFile.Trim('\r'));
				}
				catch (Exception ex)
				{
					Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
				}
			}
		}

		/// <summary>
		/// Returns 1 if the file exists and 0 otherwise; an exception is reported and also gives 0.
		/// </summary>
		public static int FC_FILE_TEST_EXIST(string Filepath)
		{
			try
			{ if (System.IO.File.Exists(Filepath))
					return 1;
				else
					return 0;
			}
			catch (Exception ex)
			{
				Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly);
				return 0;
			}
		}

		public static bool FC_TEST_FILE_OPEN(string Filepath)
		{
			try
			{
				// FileMode.Open with the default access and sharing needs exclusive access, so
				// another process holding the file makes this throw.
				System.IO.FileStream fileStream = System.IO.File.Open(Filepath, System.IO.FileMode.Open);
				fileStream.Close();
				return false;
			}
			catch (Exception)
			{
				// Any failure counts as open, including access denial or a missing file.
				return true;
			}

		}
	}
}
