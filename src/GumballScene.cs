using UnityEngine;

public class GumballScene : MonoBehaviour
{
	public static GumballScene instance;

	[SerializeField] Rigidbody2D[] miniEggs;
	[SerializeField] float pushForce = 150;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Pushes every mini egg still there upward and sideways away from the tapped object.
	/// </summary>
	public void AddForceToMiniEggs(GameObject tapped)
	{
		for (int i = 0; i < miniEggs.Length; i++)
		{
			if (miniEggs[i])
			{
				float side = miniEggs[i].transform.position.x - tapped.transform.position.x;
				miniEggs[i].AddForce(new Vector2(side * pushForce, pushForce));
			}
		}
	}

	public void SetSelectedEgg(int eggNum)
	{
		Reg.eggNumber = eggNum;
	}
}
