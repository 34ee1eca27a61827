/*
 * Clicking this object calls AddMoney_3 on its CostRMB data.
 */
using UnityEngine;
using static Config;

public class SubUI_CostRMB : MonoBehaviour
{
	public CostRMB CostRMB = new CostRMB();

	private void OnClick()
	{
		CostRMB.AddMoney_3();
	}
}
