// Stand-in for UniClipboard (plug-in for the device clipboard): keeps the text in memory.
public class UniClipboard
{
	static string text = "";

	public static void SetText(string str) => text = str;

	public static string GetText() => text;
}
