// Runs the host as a player would: with its options and an input script, reading what it prints.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Host : IDisposable
	{
		public readonly string Folder;

		public Host()
		{
			Folder = Path.Combine(Path.GetTempPath(), "dive-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
		}

		public string Prefs { get { return Path.Combine(Folder, "prefs.txt"); } }

		public void Dispose()
		{
			Directory.Delete(Folder, true);
		}

		// Starts the host with the script's lines (none: the default run) and returns what it printed.
		public string Run(string[] script, params string[] options)
		{
			string[] args = options;
			if (script != null) {
				string input = Path.Combine(Folder, "input.txt");
				File.WriteAllLines(input, script);
				args = new string[options.Length + 2];
				options.CopyTo(args, 0);
				args[options.Length] = "--input";
				args[options.Length + 1] = input;
			}
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try {
				Assert.Equal(0, Play.Program.Main(args));
			} finally {
				Console.SetOut(console);
			}
			return output.ToString();
		}
	}
}
