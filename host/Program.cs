using System;

/// <summary>
/// Starts the game at its first scene and reads commands, one a line, from standard input:
/// tap NAME, swipe left|right, escape, wait SECONDS, look, quit. After each, it prints the screen.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Player.Start();
		Console.WriteLine(Player.Look());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			var screen = Player.Command(line);
			if (screen == null) break;
			Console.WriteLine(screen);
		}
		return 0;
	}
}
