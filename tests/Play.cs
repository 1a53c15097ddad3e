using System;
using System.IO;

// Runs the host the way a user does: options, then typed commands; returns what it printed.
public static class Play
{
	public static string Run(string args, params string[] commands)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			Host.Start(args.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			foreach (var command in commands)
				if (!Host.Execute(command))
					break;
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
