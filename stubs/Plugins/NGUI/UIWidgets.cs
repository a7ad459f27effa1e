// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UIFont): they keep what is set on them; nothing is drawn.
using UnityEngine;

/// <summary>Base of what NGUI draws.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>Size relative to the scale; nothing is measured here, so one unit.</summary>
	public virtual Vector2 relativeSize
	{
		get { return Vector2.one; }
	}

	/// <summary>Where the pivot sits in the widget: always the centre here.</summary>
	public Vector2 pivotOffset
	{
		get { return new Vector2(0.5f, 0.5f); }
	}

	/// <summary>Nothing to size without the art.</summary>
	public virtual void MakePixelPerfect()
	{
	}

	/// <summary>Nothing to redraw.</summary>
	public void MarkAsChanged()
	{
	}
}

/// <summary>A text; null is kept as empty, as NGUI does.</summary>
public class UILabel : UIWidget
{
	public UIFont font;
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

/// <summary>A sprite of an atlas, known by name.</summary>
public class UISprite : UIWidget
{
	public string spriteName;
}

/// <summary>A font; a language may swap in a replacement.</summary>
public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}
