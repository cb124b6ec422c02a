using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class InstallerTests
{
	readonly string source = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	/// <summary>
	/// The parent folder is never created here, so the install must create it.
	/// </summary>
	readonly string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Target");
	string Archive => Path.Combine(source, "resourceVALBEVEX.vdt");

	public InstallerTests()
	{
		string content = Path.Combine(source, "content");
		Directory.CreateDirectory(Path.Combine(content, "sub"));
		File.WriteAllText(Path.Combine(content, "a.txt"), "alpha");
		File.WriteAllText(Path.Combine(content, "sub", "b.txt"), "beta");
		// Entries are stored relative to content and include subfolders, so a.txt lands at the
		// target root.
		new FastZip().CreateZip(Archive, content, true, "");
		// xUnit makes a new instance per test, so each test starts from a fresh install in its own
		// random folders.
		InstallHost.Main(new[] { "target=" + target, "source=" + source });
	}

	[Fact]
	public void InstallExtractsTheArchiveIntoTheTarget()
	{
		Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
		Assert.Equal("beta", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
	}

	[Theory]
	[InlineData("rollback")]
	[InlineData("uninstall")]
	public void RemovingStepLeavesNoExtractedFileAndKeepsTheArchive(string action)
	{
		InstallHost.Main(new[] { "target=" + target, "source=" + source, "action=" + action });
		Assert.False(Directory.Exists(target));
		Assert.True(File.Exists(Archive));
		// Once more, with no target left, as after a File-Copy-Error: the step still ends.
		InstallHost.Main(new[] { "target=" + target, "source=" + source, "action=" + action });
	}

	[Fact]
	public void UninstallWithoutTargetThrowsAndDeletesNothing()
	{
		Assert.ThrowsAny<Exception>(() => InstallHost.Main(new[] { "source=" + source, "action=uninstall" }));
		Assert.True(File.Exists(Archive));
		Assert.True(File.Exists(Path.Combine(target, "a.txt")));
	}
}
