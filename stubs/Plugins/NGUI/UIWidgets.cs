// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UILabel, UITexture, UIFont, UIAtlas): they keep what is set.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	// The alpha is the colour's alpha.
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	/// <summary>
	/// Stores any value as given; NGUI's setter raises a value below the widget's minimum width to
	/// that minimum.
	/// </summary>
	public int width { get { return mWidth; } set { mWidth = value; } }
	/// <summary>
	/// As with width, any value is kept, with no minimum-height check as in NGUI.
	/// </summary>
	public int height { get { return mHeight; } set { mHeight = value; } }

	public virtual Texture mainTexture { get { return null; } set { } }

	// Nothing is drawn here, so there is no size to snap to.
	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] protected UIAtlas mAtlas;
	[SerializeField] protected string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] protected Texture mTexture;

	public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] protected string mText = "";
	[SerializeField] protected UIFont mFont;
	[SerializeField] protected int mFontSize = 16;
	[SerializeField] protected NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
}

public class UIFont : MonoBehaviour { }

public class UIAtlas : MonoBehaviour { }

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}
