using UnityEngine;

/// <summary>
/// Flies its object from one point to another over flyTime seconds, then destroys it.
/// </summary>
public class MenuSoulParticleFx : MonoBehaviour
{
	public float flyTime = 0.5f;
	private Vector3 startPos;
	private Vector3 endPos;
	private float anim;
	private bool isFlying;

	public void StartParticle(Vector3 from, Vector3 to)
	{
		startPos = from;
		endPos = to;
		anim = 0;
		isFlying = true;
		transform.position = from;
	}

	void Update()
	{
		if (!isFlying) return;
		anim += Time.deltaTime / flyTime;
		transform.position = Vector3.Lerp(startPos, endPos, anim);
		if (anim >= 1f)
		{
			Destroy(gameObject);
		}
	}
}
