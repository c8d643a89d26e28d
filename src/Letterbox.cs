/*
 * Slides a pair of letterbox bars (top and bottom sprites) onto and off the screen. The
 * constructor builds the prefab once and leaves it inactive. Show activates it and plays both "in"
 * clips forward. Hide plays the same clips in reverse, then switches the root off after
 * kAnimationDuration. The Visible flag makes repeated Show or Hide calls do nothing, and it lets
 * the delayed switch-off be skipped if Show ran again before the delay ended.
 */
using UnityEngine;
using Talbedex;

public class Letterbox
{
    private UISprite _top;
    private UISprite _bottom;

    private const string kTopInAnimationName = "LetterboxTopIn";
    private const string kBottomInAnimationName = "LetterboxBottomIn";
    public const float kAnimationDuration = 0.3f;

    public static Letterbox Instance { get { return Talbedex.Singleton<Letterbox>.Instance; } }
    public GameObject PrefabGo { get; private set; }
    public bool Visible { get; private set; }

    /// <summary>
    /// Private, so code outside the class cannot call new Letterbox(); callers go through Instance.
    /// </summary>
    private Letterbox()
    {
        PrefabGo = Talbedex.Utils.InstantiateGameObject("Prefabs/Menus/Letterbox");
        // Starting depth; SetDepth overwrites the same z value later.
        PrefabGo.transform.SetLocalPositionZ(-149f);
        _top = PrefabGo.transform.Find("top").GetComponent<UISprite>();
        _bottom = PrefabGo.transform.Find("bottom").GetComponent<UISprite>();
        // Starts inactive to match Visible, which defaults to false.
        NGUITools.SetActive(PrefabGo, false);
    }

    public void SetDepth(float depth)
    {
        PrefabGo.transform.SetLocalPositionZ(depth);
    }

    // Animate the letterbox into place
    public void Show()
    {
        if (Visible)
            return;
        NGUITools.SetActive(PrefabGo, true);
        Talbedex.Audio.Instance.PlaySfx("woosh_2", 0.8f, 0.1f, false);
        // DoNotDisable keeps each bar active and on screen once its slide-in finishes.
        ActiveAnimation.Play(_bottom.gameObject.animation, kBottomInAnimationName, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
        ActiveAnimation.Play(_top.gameObject.animation, kTopInAnimationName, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
        Visible = true;
    }

    // Hide the letterbox
    public void Hide()
    {
        if (!Visible)
            return;
        Talbedex.Audio.Instance.PlaySfx("woosh_2", -0.8f, 0.1f, false);
        // DisableAfterReverse switches off each bar object when its reverse clip ends; the root
        // object is handled separately below.
        ActiveAnimation.Play(_bottom.gameObject.animation, kBottomInAnimationName, AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
        ActiveAnimation.Play(_top.gameObject.animation, kTopInAnimationName, AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
        // Deferred by the animation length so the bars can finish sliding out first. If Show runs
        // within that 0.3 s, Visible is true again when the callback fires, and the root stays
        // active.
        Talbedex.Utils.CallLater(DisableIfNotVisible, kAnimationDuration);
        Visible = false;
    }

    // Disables the letterbox unless it has since been shown again
    private void DisableIfNotVisible()
    {
        if (!Visible)
            NGUITools.SetActive(PrefabGo, false);
    }
}
