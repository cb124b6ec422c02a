// Stands in for the setup's host (InstallUtil or Windows Installer running the custom action),
// which these machines lack. It puts each key=value argument into Context.Parameters and raises
// the installer's events for the step that action= names, as installutil does.
using System.Collections;
using System.Configuration.Install;
using System.Reflection;

public static class InstallHost
{
	public static void Main(string[] args)
	{
		Installer installer = new DORDELIO.VALBEVEXInstaller();
		installer.Context = new InstallContext();
		foreach (string arg in args)
		{
			int split = arg.IndexOf('=');
			installer.Context.Parameters[arg.Substring(0, split)] = arg.Substring(split + 1);
		}
		string action = installer.Context.Parameters["action"];
		string[] steps = action == "rollback" ? new[] { "OnBeforeRollback" }
			: action == "uninstall" ? new[] { "OnBeforeUninstall" }
			: new[] { "OnAfterInstall", "OnCommitting", "OnCommitted" };
		foreach (string step in steps)
			typeof(Installer).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(installer, new object[] { new Hashtable() });
	}
}
