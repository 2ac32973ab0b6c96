using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health bar over a car: 0 to 100 shown as the bar's fill.
/// </summary>
public class PlayerHealthHandler : MonoBehaviour
{
	public Image Healthbar;

	public void SetHealthBar(int value)
	{
		Healthbar.fillAmount = Mathf.Clamp(value, 0, 100) / 100f;
	}
}
