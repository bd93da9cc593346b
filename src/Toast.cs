/*
 * Shows a message by writing it into its object's UILabel text.
 */
using UnityEngine;

public class Toast : MonoBehaviour
{
	public void SetText(string message)
	{
		GetComponent<UILabel>().text = message;
	}
}
