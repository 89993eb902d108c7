// Stands in for Adobe's UnifiedPluginInstallerAgent: keeps panels as folders under <root>/Adobe/CEP/extensions.
using System;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace UnifiedPluginInstallerAgent
{
	/// <summary>
	/// /list all, /install "package.zxp" and /remove "name", answering as the program reads them:
	/// one "Enabled name version" row per panel, and "status=" with a negative code on failure.
	/// </summary>
	static class Program
	{
		const int kNotPresent = -406;
		const int kFailed = -641;

		static int Main(string[] args)
		{
			// This file sits in <root>/Adobe/Adobe Desktop Common/RemoteComponents/UPI/UnifiedPluginInstallerAgent.
			string adobe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
			string extensions = Path.Combine(adobe, "CEP", "extensions");
			string command = args.Length > 0 ? args[0] : string.Empty;
			string argument = args.Length > 1 ? args[1] : string.Empty;
			try
			{
				switch (command)
				{
					case "/list":
						Console.WriteLine("Status      Extension Name      Version");
						if (Directory.Exists(extensions))
						{
							foreach (string folder in Directory.GetDirectories(extensions))
							{
								Console.WriteLine("Enabled     {0} {1}", Path.GetFileName(folder), BundleVersion(folder));
							}
						}
						return 0;
					case "/install":
						string target = Path.Combine(extensions, Path.GetFileNameWithoutExtension(argument));
						if (Directory.Exists(target))
						{
							Directory.Delete(target, true);
						}
						ZipFile.ExtractToDirectory(argument, target);
						Console.WriteLine("status=0");
						return 0;
					case "/remove":
						string panel = Path.Combine(extensions, argument);
						if (argument.Length == 0 || !Directory.Exists(panel))
						{
							Console.WriteLine("status={0}", kNotPresent);
							return 0;
						}
						Directory.Delete(panel, true);
						Console.WriteLine("status=0");
						return 0;
				}
				Console.WriteLine("Unknown command '{0}'", command);
				return 1;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Failed to {0}: {1} status={2}", command.TrimStart('/'), ex.Message, kFailed);
				return 1;
			}
		}

		/// <summary>
		/// The ExtensionBundleVersion of the panel's CSXS/manifest.xml.
		/// </summary>
		static string BundleVersion(string folder)
		{
			string manifest = Path.Combine(folder, "CSXS", "manifest.xml");
			Match match = Regex.Match(File.Exists(manifest) ? File.ReadAllText(manifest) : string.Empty, "ExtensionBundleVersion\\s*=\\s*\"([^\"]+)\"");
			return match.Success ? match.Groups[1].Value : "0.0";
		}
	}
}
