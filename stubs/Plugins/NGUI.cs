// Stand-in of the NGUI plugin: the widgets the scripts use, as plain data on the headless engine.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
	public Transform foreground;
}

// No localization file ships, and NGUI shows a missing key as itself.
public class UILocalize : MonoBehaviour
{
	public string key;

	void OnEnable()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = key;
	}
}

// A button that sends its function to its target (or to itself) when clicked.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		Engine.Send(target != null ? target : gameObject, functionName, new object[0], false);
	}
}

public class TweenAlpha : MonoBehaviour { }
