using UnityEngine;

/// <summary>
/// The egg on the pachinko board; it carries the Rigidbody2D that HoleIndicator holds and drops.
/// </summary>
public class PachinkoEgg : MonoBehaviour
{
	public static PachinkoEgg instance;

	void Awake()
	{
		instance = this;
	}
}
