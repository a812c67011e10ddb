// Stand-in for the string decoder. The project's owner wants the strings to stay hidden, so decode
// returns its text as given: a name looked up through it matches only the same literal.
public class EncryptManager
{
	static readonly EncryptManager instance = new EncryptManager ();
	public static EncryptManager getInstance () => instance;
	public string decode (string text) => text;
}
