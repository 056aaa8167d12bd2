/*
 * Each frame caps Reg.money at 999999, saves when it trims the value, and displays it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopUI : MonoBehaviour
{
	[SerializeField] Text moneyText;

	void Start()
	{
	}

	void Update()
	{
		if (moneyText)
		{
			if(Reg.money > 999999){
				Reg.money = 999999;
				GameData.Save();
			}

			moneyText.text = Reg.money.ToString();
		}
	}

}
