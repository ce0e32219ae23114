// Stand-in for the native device dialog (MobileNativeDialog of the Android Native plug-in): prints it; the host answers it.
using System;

/// <summary>
/// A yes/no dialog. Creating one prints "dialog: TITLE - MESSAGE" and makes it the open dialog;
/// the host answers it (the player's press) with answer, which closes it and raises OnComplete.
/// </summary>
public class MobileNativeDialog
{
	/// <summary>Host only: the open dialog, or null.</summary>
	public static MobileNativeDialog current { get; private set; }

	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog (string title, string message)
	{
		Console.WriteLine ("dialog: " + title + " - " + message);
		current = this;
	}

	/// <summary>Host only: closes the open dialog, if any, and raises its OnComplete.</summary>
	public static void answer (MNDialogResult result)
	{
		MobileNativeDialog dialog = current;
		if (dialog == null)
			return;
		current = null;
		if (dialog.OnComplete != null)
			dialog.OnComplete (result);
	}
}
