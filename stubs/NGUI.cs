// Stand-in for NGUI, the game's UI toolkit: the tweens, slider, sprite and label that GameManager
// uses. A tween only remembers which way it last played; the animation is the renderer's part.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	/// <summary>True after PlayForward (the panel is shown), false after PlayReverse.</summary>
	public bool shown;

	public void PlayForward() { shown = true; }
	public void PlayReverse() { shown = false; }
}

public class TweenPosition : UITweener { }
public class TweenAlpha : UITweener { }
public class TweenScale : UITweener { }

public class UISlider : MonoBehaviour { public float value; }
public class UISprite : MonoBehaviour { public float fillAmount = 1; }
public class UILabel : MonoBehaviour { }
