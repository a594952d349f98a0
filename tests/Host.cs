// Runs the host as a player would: with its options and an input script, reading what it prints. Each
// run loads the game afresh, as a new process does, so that nothing static carries over between runs.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Host : IDisposable
	{
		public readonly string Folder;

		/// <summary>
		/// A collectible context, given by base(true), so that Unload can drop the game's
		/// assemblies after each run.
		/// </summary>
		class FreshStart : AssemblyLoadContext
		{
			public FreshStart() : base(true)
			{
			}

			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
				// Only these four are loaded afresh. For the others, null sends the load to the
				// default context, which is shared with the tests.
				return Array.IndexOf(new string[] { "play", "Assembly-CSharp", "UnityEngine", "Plugins" }, name.Name) >= 0 ? LoadFromAssemblyPath(path) : null;
			}
		}

		public Host()
		{
			// A new folder per host, so prefs and input never meet another host's.
			Folder = Path.Combine(Path.GetTempPath(), "dive-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
		}

		public string Prefs { get { return Path.Combine(Folder, "prefs.txt"); } }

		// Products that the store stand-ins take as paid in the next run (the test's own call).
		public string[] Paid = new string[0];

		public void Dispose()
		{
			Directory.Delete(Folder, true);
		}

		// What each "screen" line printed, after what came before the first (index 0).
		internal static string[] Screens(string output)
		{
			// Each "-- screen" marker splits the output. Index 0 is everything printed before the
			// first screen.
			return output.Split(new string[] { "-- screen" }, StringSplitOptions.None);
		}

		// Starts the host with the script's lines (none: the default run) and returns what it printed.
		public string Run(string[] script, params string[] options)
		{
			string[] args = options;
			// A null script passes no --input at all.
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
			// The game prints to Console.Out, and that text is captured here. The finally block
			// restores the console even when Main throws or the assertion fails.
			Console.SetOut(output);
			FreshStart run = new FreshStart();
			try {
				Assembly plugins = run.LoadFromAssemblyName(new AssemblyName("Plugins"));
				// Each entry is "singleton type:manager type". Instance is read from the singleton
				// closed over its manager, and every Paid product is marked on both stores before
				// Main runs.
				foreach (string store in new string[] { "ISN_Singleton`1:IOSInAppPurchaseManager", "SA_Singleton`1:AndroidInAppPurchaseManager" }) {
					Type manager = plugins.GetType(store.Split(':')[1]);
					object instance = plugins.GetType(store.Split(':')[0]).MakeGenericType(manager).GetProperty("Instance").GetValue(null, null);
					foreach (string sku in Paid)
						manager.GetMethod("MarkPaidForTest").Invoke(instance, new object[] { sku });
				}
				MethodInfo main = run.LoadFromAssemblyName(new AssemblyName("play")).GetType("Play.Program").GetMethod("Main");
				// Main must return 0 for the run to pass.
				Assert.Equal(0, main.Invoke(null, new object[] { args }));
			} finally {
				Console.SetOut(console);
				run.Unload();
			}
			return output.ToString();
		}
	}
}
