using System;

/// <summary>
/// The command loop: boots the game, then runs each line of standard input as a command
/// (see Host.Run) and prints what it did. Exits 0 at the end of input.
/// </summary>
public static class Program
{
	public static int Main ()
	{
		Host.Boot ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Host.Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + line + ": " + e);
			}
		}
		return 0;
	}
}
