// The item kinds; only live, shieldLeft and bullet spin.
public enum TypeItemRotate
{
	live,
	shieldLeft,
	bullet,
	combo
}
