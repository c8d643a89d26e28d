/*
 * Builds the Extras submenu: it loads its content prefab, adds a row of option buttons, then
 * leaves the menu inactive. Most buttons either switch to another menu or open an external web
 * page. The promo code button checks connectivity, asks for a code, posts it to a server, and then
 * branches on the reply. An "Error" reply shows the server's message, and any other reply is
 * decrypted and deserialized into a reward, which is granted and recorded on the user. Every
 * branch ends in a modal that hides and destroys itself when its Okay button is pressed.
 */
using System.Collections.Generic;
using ProtoBuf.Meta;
using MetaFiz;

public class ExtrasMenu : SubMenuBase<ExtrasMenu, SubMenuOptionButton>
{
    protected override string TopBarTitleText
    {
        get { return "Extras"; }
    }

    protected override string ScrollingBackgroundColor
    {
        get { return "516b7c"; }
    }

    public override void Init()
    {
        base.Init();

        // The menu content prefab is instantiated as a child of this menu's root object, so
        // buttons and layout share that root.
        Talbedex.Utils.InstantiateGameObject("Prefabs/Menus/ExtrasMenuContent", PrefabGo.transform);

        PrefabGo.name = "ExtrasMenu";

        AddButton("Stats", "Stats", GameObject =>
                {
                    UIManager.Instance.ChangeMenu(StatsMenu.Instance);
                });
        AddButton("Support", "Help", GameObject =>
        {
            UnityEngine.Application.OpenURL("http://support.lanternforge.example/");
        });
        AddButton("Promo Code", "PromoCode", GameObject =>
        {
            // With no network the code prompt never opens; a self-destroying notice modal is shown
            // instead.
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
				Talbedex.ModalBase modal = new Talbedex.ModalBase();
				modal.SetDimensions(800, 420);
				modal.DestroyOnHide = true;

                modal.PrefabGo.name = "NoInternetModal";

                modal.AddButton("Okay", _ =>
                {
                    modal.Hide();
                });

                modal.SetText("Internet Connection Required",
                    "Your device does not appear to have a connection to the internet.  Please try again later.",
                    true);

                modal.Show();
            }
            else
            {
                var etm = new Talbedex.EnterTextModal();

                // The callback receives the entered text as s, which is sent, logged, tracked and
                // later stored under that name.
                etm.Show("Enter Promo Code", "8 DIGIT ALPHANUMERIC CODE", s =>
                {
                    var d = new Dictionary<string, string>();
                    d.Add("code", s);
                    d.Add("key", Talbedex.Security.kFormKey);

                    // The loading screen opened here under the "Promo Code" key is closed with the
                    // same key in both the success and failure callbacks.
                    Talbedex.MenuBaseSingleton<LoadingScreenMenu>.Instance.BeginLoad("Promo Code", null, null);

                    Talbedex.Analytics.TrackEvent("Promo Code", "Attempt", s);

                    // A random number from 0 to 999999 is used as the query string, so repeated
                    // submissions of the same code go to different request URLs.
                    WebRequest.Instance.Send(string.Format("http://lanternforge.example/fiz/php/promo.php?{0}", Talbedex.Utils.RandomRange(0, 999999)),
                        d, successText =>
                    {
                        Talbedex.Log.Info("success: " + successText);

                        Talbedex.MenuBaseSingleton<LoadingScreenMenu>.Instance.FinishLoad("Promo Code");

                        var modal = new Talbedex.ModalBase();
						modal.SetDimensions(800, 420);

                        modal.DestroyOnHide = true;

                        // "Error" anywhere in the reply selects the invalid-code branch; any other
                        // reply is handled as an encrypted reward payload.
                        if (successText.IndexOf("Error") != -1)
                        {
                            modal.PrefabGo.name = "InvalidPromoCodeModal";

                            modal.AddButton("Okay", _ =>
                            {
                                modal.Hide();
                            });

                            // Dropping the first seven characters leaves the server's message,
                            // e.g. "Error: expired" becomes "expired".
                            modal.SetText(string.Format("Invalid Code: {0}", s), successText.Substring(7, successText.Length - 7), true);

                            modal.Show();

                            // Table repositioning is queued with CallLater so it runs after Show
                            // rather than during it.
                            Talbedex.Utils.CallLater(modal.RepositionTable);

                            Talbedex.Analytics.TrackEvent("Promo Code", "Invalid", string.Format("{0}: {1}", s, successText.Substring(7, successText.Length - 7)));
                        }
                        else
                        {
                            MetaFiz.MetaReward reward = null;

                            var sa = new SimpleAES();
                            var encryptArray = sa.StrToByteArray(successText);
                            // The reply text is turned into bytes and decrypted before being
                            // handed to the deserializer.
                            encryptArray = sa.DecryptBytes(encryptArray);

                            using (var ms = new System.IO.MemoryStream(encryptArray))
                            {
                                try
                                {
                                    // With null as the existing value, the protobuf-net model
                                    // builds a new MetaReward from the decrypted bytes.
                                    reward = MetaFiz.MetaHelper.PFSerializer.Deserialize(
                                        ms, null, typeof(MetaFiz.MetaReward)) as MetaFiz.MetaReward;
                                }
                                catch (System.Exception ex)
                                {
                                    // A deserialization failure is only logged; reward stays null,
                                    // which leads to the error modal below.
                                    Talbedex.Log.Error(ex.ToString());
                                }
                            }

                            // A decoded reward whose pointsToRewardId is not -1 is swapped for the
                            // reward the manager holds under that id.
                            if (reward != null && reward.pointsToRewardId != -1)
                            {
                                reward = MetaFiz.MetaRewardManager.Instance.Get(reward.pointsToRewardId);
                            }

                            if (reward != null)
                            {
                                // The code is appended upper-cased after a comma, e.g. an empty
                                // list plus "ab12cd34" gives ",AB12CD34".
                                FizMain.User.promoCodesUsed = string.Format("{0},{1}", FizMain.User.promoCodesUsed, s.ToUpper());
                                // Marking the player data dirty and requesting a save persists the
                                // updated list of used codes.
                                MetaFiz.MetaPlayerManager.Instance.Dirty = true;

                                Talbedex.SaveManager.Instance.SaveWhenAppropriate();

                                modal.PrefabGo.name = "ValidPromoCodeModal";

                                MetaFiz.MetaRewardManager.Instance.GetReward(reward, null, null);

                                modal.AddButton("Okay", _ =>
                                {
                                    modal.Hide();
                                });

                                modal.SetText("Success!",
                                    string.Format("You received [{0}]{1}[-]:\n\n{2}", "e79e00", reward.Name, reward.GetDescription()),
                                    false);

                                modal.Show();

                                Talbedex.Utils.CallLater(modal.RepositionTable);

                                Talbedex.Analytics.TrackEvent("Promo Code", "Success", string.Format("{0}: {1}", s, reward.Name));
                            }
                            else
                            {
                                // This branch is reached when decryption or deserialization yields
                                // no reward, or when the id lookup returns null.
                                Talbedex.Analytics.TrackEvent("Promo Code", "Process Error", s);

                                modal.PrefabGo.name = "NoConnectionPromoCodeModal";

                                Talbedex.Log.Info("couldn't process reward");

                                modal.AddButton("Okay", _ =>
                                {
                                    modal.Hide();
                                });

                                modal.SetText("Error", "Cannot contact promo code validator.  Please try again later.", false);

                                modal.Show();

                                Talbedex.Utils.CallLater(modal.RepositionTable);
                            }
                        }
                    }, failureText =>
                    {
                        // A failed request only logs and closes the loading screen; no modal is
                        // shown to the user.
                        Talbedex.Log.Info("failure: " + failureText);

                        Talbedex.MenuBaseSingleton<LoadingScreenMenu>.Instance.FinishLoad("Promo Code");
                    });
                });
            }
        });
        AddButton("Credits", "Credits", GameObject =>
        {
            UIManager.Instance.ChangeMenu(CreditsMenu.Instance);
            CreditsMenu.Instance.Begin();
            // Once the credits scroll finishes, the UI switches back to this menu's singleton
            // instance.
            CreditsMenu.Instance.Scroller.onFinish += () =>
            {
                UIManager.Instance.ChangeMenu(Instance);
            };
        });
        AddButton("Official Wiki", "Wiki", GameObject =>
        {
            UnityEngine.Application.OpenURL("http://fiz.gamepedia.com/");
        });
        AddButton("Lantern Forge \non Twitter", "Twitter", GameObject =>
        {
            UnityEngine.Application.OpenURL("http://twitter.com/lanternforge");
        });
        AddButton("Lantern Forge \non Facebook", "FB", GameObject =>
        {
            UnityEngine.Application.OpenURL("http://facebook.com/lanternforge");
        });

        // The finished menu starts hidden.
        NGUITools.SetActive(PrefabGo, false);
    }
}
