/*
 * Shows the credits screen. Show hides the top bar, alerts and banners and tints the scrolling
 * background, but leaves the scroller disabled until Begin resets it and starts it. Hide turns the
 * alerts and banners back on, while the top bar is not restored here.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

public class CreditsMenu : MenuBaseSingleton<CreditsMenu> {

    public override string PrefabPath { get { return "CreditsMenu"; } }
    public CreditsScroller Scroller { get; private set; }

    public override void Init() {
        base.Init();
        Scroller = PrefabGo.transform.Find( "Wrapper" ).GetComponent<CreditsScroller>();

        DisableGameClockOnShow = true;
    }

    public override void Show(EAnimationStyle style) {
        base.Show( style );
        TopBarMenu.Instance.Hide();
        ScrollingBackgroundMenu.Instance.ScrimOnly = false;
        ScrollingBackgroundMenu.Instance.SetTint( "f4d549" );
        // Held still so the credits do not move until Begin is called.
        Scroller.enabled = false;
        ChallengeAlert.Instance.Enabled = false;
        NotificationBanner.Instance.Enabled = false;
    }

    public void Begin() {
        Scroller.Reset();
        Scroller.enabled = true;
    }

    public override void Hide(EAnimationStyle style) {
        base.Hide( style );
        ChallengeAlert.Instance.Enabled = true;
        NotificationBanner.Instance.Enabled = true;
    }
}
