/*
 * Removes its own GameObject after timeDestroy seconds: DESTROYEFFECT objects destroy themselves
 * from Start, while StartHide despawns the object back to a PoolManager pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EffectManager : MonoBehaviour {
	public TypeEffect typeEffect;
	public float timeDestroy;
	private Vector3 localScale_cache;
	private Transform transform_cache;
	// Use this for initialization
	void Awake()
	{
		transform_cache = this.transform;
		localScale_cache = transform_cache.localScale;
	}
	void Start () {
		// Other effect types stay alive until StartHide is called.
		if(typeEffect == TypeEffect.DESTROYEFFECT)
		{
			StartCoroutine(EncryptManager.getInstance().decode("BjIJJyUjOxIcNTIvNg=="));
		}
	}

	IEnumerator DestroyEffect()
	{
		yield return new WaitForSeconds(timeDestroy);
		Object.Destroy(this.gameObject);
	}

	public void StartHide()
	{
		StartCoroutine(EncryptManager.getInstance().decode("Cj4eNhIqJDIZJw=="));
	}

	IEnumerator HideEffect()
	{
		yield return new WaitForSeconds(timeDestroy);
		PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Despawn(this.gameObject.transform);
		// Resets scale after despawning, so the next reuse of this pooled instance starts at unit
		// scale.
		transform_cache.localScale = Vector3.one;

	}
}
