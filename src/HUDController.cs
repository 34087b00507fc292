using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objective list on the player HUD. Each slot is a Text line; messageUsed counts the slots in
/// use, so the level scripts write the next objective at messageUsed and clear messageUsed - 1.
/// </summary>
public class HUDController : MonoBehaviour
{
	public static HUDController instance;

	public Text[] slots;
	public int messageUsed;

	void Awake()
	{
		instance = this;
	}

	public void SetMessage(string message, int slot)
	{
		if (slot < 0 || slot >= slots.Length)
			return;

		slots[slot].text = message;
		messageUsed++;
	}

	public void ClearMessage(int slot)
	{
		if (slot < 0 || slot >= slots.Length)
			return;

		slots[slot].text = string.Empty;
		if (messageUsed > 0)
			messageUsed--;
	}
}
