/// <summary>
/// The UI element script on labels, sprites, filled bars and screen effects: keeps the text,
/// colour, sprite name, fill value and effect type it is sent, for the screen to show.
/// </summary>
public class UIElement : UnityEngine.MonoBehaviour
{
	public string text;
	public UnityEngine.Color? color;
	public string spriteName;
	public float? fillValue;
	public int? curType;

	public void setText(string value)
	{
		text = value;
	}

	public void setColor(UnityEngine.Color value)
	{
		color = value;
	}

	public void setSpriteName(string value)
	{
		spriteName = value;
	}

	public void setFillValue(float value)
	{
		fillValue = value;
	}

	public void setCurType(int value)
	{
		curType = value;
	}
}
