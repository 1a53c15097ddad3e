using System;
using System.IO;

// Runs the host the way a user does: options, then typed commands; returns what it printed.
public static class Play
{
	public static string Run(string args, params string[] commands)
	{
		return Capture(() => Host.Start(args.Split(' ', StringSplitOptions.RemoveEmptyEntries))) + PlayOn.Run(commands);
	}

	public static string Capture(Action action)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}

// Runs more typed commands in the game Play.Run started (after a test set something up); returns what the host printed.
public static class PlayOn
{
	public static string Run(params string[] commands)
	{
		return Play.Capture(() => {
			foreach (var command in commands)
				if (!Host.Execute(command))
					break;
		});
	}
}
