// Stand-in for the NGUI widgets: only the members that the project calls.
using UnityEngine;

public class UIWidget : MonoBehaviour { public int width, height; }
public class UI2DSprite : UIWidget { public Color color = Color.white; }
/// <summary>
/// Setting text only prints it here, while NGUI's label stores it for display.
/// </summary>
public class UILabel : UIWidget { public string text { set => System.Console.WriteLine(value); } }

public class UIDragDropItem : MonoBehaviour
{
	public void OnDrag(Vector2 delta)
	{
		if (enabled)
		{
			transform.localPosition.x += delta.x;
			transform.localPosition.y += delta.y;
		}
	}
}

public class UIDragResize : MonoBehaviour
{
	public UIWidget target;

	public void OnDrag(Vector2 delta)
	{
		if (target != null)
		{
			target.width += (int)delta.x;
			target.height += (int)delta.y;
		}
	}
}
