// DESTROYEFFECT destroys itself after timeDestroy; HIDEEFFECT is pooled and hidden by StartHide.
public enum TypeEffect
{
	DESTROYEFFECT,
	HIDEEFFECT
}
